/*
 * Reads a help manifest XML, picks the LOCALE section for the requested or current UI language
 * (falling back to en-US), and registers or removes its collections, titles, plug-ins and filters
 * through an MSHelpServices registration session. Register and UnRegister both go through
 * HelpRegisterer, which first calls Compile to fill parallel string arrays from the XML, then
 * opens the session and runs the phases in a fixed order. Each phase returns at once if Errors
 * already holds text, runs inside its own transaction, and reverts that transaction on an
 * unexpected exception. Messages go to the supplied label and progress bar and build up in
 * LogString and Errors.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.DB2;
using db2vc_cpp = IBM.Data.DB2;

/******************************************************
 *
 *This class registers and unregisters the XML manifest of CC
 *
 * ****************************************************/


namespace ibm.db2.vsnet.gui.HelpUtility
{
    using System.Globalization;
    using MSHelpServices = global::MSHelpServices;
	/// <summary>
	/// Holds all parsed manifest data in instance fields, so Compile must run before any Register*
	/// phase reads the arrays, and HelpRegisterer must create m_objRegSession and m_objReg before
	/// the phases use them.
	/// </summary>
	internal class HelpReg
	{
		/// <summary>
		/// When true, every message assigned to Errors is also shown in a message box.
		/// </summary>
		public bool Verbose = false;
		/// <summary>
		/// Name of the optional child element of a LOCALE node whose text overrides the culture's
		/// LCID.
		/// </summary>
		const string LANG_ID_NAME_SPACE ="TKLangID";
		/// <summary>
		/// Basic registration interface, obtained in HelpRegisterer and used for namespace checks,
		/// namespace registration and help-file registration.
		/// </summary>
		MSHelpServices.IHxRegister m_objReg =null;
		/// <summary>
		/// Session that supplies the registration interfaces and the
		/// CreateTransaction/CommitTransaction/RevertTransaction calls each phase wraps around its
		/// work.
		/// </summary>
		MSHelpServices.IHxRegisterSession m_objRegSession = null;		
		//transitive values
		XmlDocument m_helpXML = null;
		/// <summary>
		/// Culture chosen in getTheTopNode; its LCID is the default when the manifest has no
		/// override.
		/// </summary>
		CultureInfo m_cultureInfo =null;
		string m_language = null; 
		/// <summary>
		/// LCID passed to title registration and used, prefixed with a dot, as the suffix stored in
		/// m_langID_.
		/// </summary>
		int m_LCID =0;
        XmlNode    m_TopNode =null;
		/// <summary>
		/// Parallel arrays: the same index in each array of a group (collections, titles, plug-ins,
		/// filters) describes one manifest entry, and each group's arrays are sized from that
		/// group's node count in Compile.
		/// </summary>
		String [] m_colNameSpaces = null;
		String [] m_colFileNames = null;
		String [] m_colDescriptions =null;
		String [] m_titleNameSpaces = null;
		String [] m_titleFileNames =null;
		String [] m_titleIndexFileNames=null;
		String [] m_titleIDs =null;
		String [] m_plugParentNameSpaces = null;		
		String [] m_plugChildNameSpaces = null;
		String [] m_plugChildHXTFile= null;
        String [] m_plugHXAFileNames = null;
		String [] m_filterNameSpaces = null;
		String [] m_filterTitles = null;
		String [] m_filterValues = null;
		String [] m_filterAttributes = null;
		/// <summary>
		/// Stays null until the first error; every registration phase and HelpRegisterer test it
		/// against null to decide whether to go on.
		/// </summary>
		string m_errors = null;
		string m_logString= null;	
		/// <summary>
		/// Only used inside error messages; the caller sets it.
		/// </summary>
		public string HelpLogFullFileName = null;
        private System.Windows.Forms.ProgressBar m_pBar =null;
        private System.Windows.Forms.Label m_info =null;
		string m_xmlInputFileName =null;
        /// <summary>
        /// Dot plus LCID, for example ".1033", appended to collection, title, child plug-in and
        /// filter namespaces so each language registers under its own namespace.
        /// </summary>
        private string m_langID_ =null;
        
		/// <summary>
		/// A null language makes getTheTopNode use the current UI culture; the label must be
		/// non-null because every LogString assignment writes to it.
		/// </summary>
		public HelpReg(string xmlInputFileName,System.Windows.Forms.ProgressBar pBar, System.Windows.Forms.Label info, string language, bool verbose)
		{
			Verbose = verbose;
			m_pBar = pBar;
			m_info = info;
			m_xmlInputFileName = xmlInputFileName;
			m_language = language;
		}
		/// <summary>
		/// Assigning appends the message plus a line break instead of replacing, and also forwards
		/// it to LogString, so errors show in the log and on the label.
		/// </summary>
		public string Errors
		{
			get
			{
				return m_errors;
			}
			set
			{
					// m_errors starts null and concatenating null with a string gives the string,
					// so the first error yields just "message\r\n".
					m_errors = m_errors + value +"\r\n";
					LogString = value;
					if(Verbose)
						System.Windows.Forms.MessageBox.Show(value,CNLS.loadString("ERR_TITLE"));
			}
		}

		/// <summary>
		/// Also an accumulating log: each assignment appends to the whole text while the label
		/// shows only the latest line.
		/// </summary>
		public string LogString
		{
			get
			{
				return m_logString;
			}
			set
			{
				m_logString = m_logString + value + "\r\n";
			    m_info.Text = value;
				// Refresh repaints the label immediately rather than waiting for the next paint
				// message, so each step is visible while the work continues.
				m_info.Refresh();
			}
		}
		/// <summary>
		/// Returns false and records an error when the file is missing; otherwise it also sets the
		/// file's creation time to now before returning true.
		/// </summary>
		private bool validateFileExistence(string fileName)
		{
			if(!System.IO.File.Exists(fileName))
			{
					Errors = CNLS.loadString("ERR_FILE_NOT_FOUND")+fileName;
					return false;
			}
			System.IO.File.SetCreationTime(fileName,System.DateTime.Now);
			return true;
		}
        
		/// <summary>
		/// getTheTopNode overwrites this with the language it actually tried, so after an en-US
		/// fallback it reads "en-US".
		/// </summary>
		public string LanguageLocale
		{
			get
			{
				return m_language;
			}
			set
			{
				m_language = value;
			}
		}
		/// <summary>
		/// Picks the culture, builds the XPath of the matching LOCALE element into xpath, fills
		/// m_LCID and m_langID_, and returns the node, or null when there is no such locale, no
		/// COLLECTION under it, or (when registering) the first collection's file is missing under
		/// the DB2 path.
		/// </summary>
		private XmlNode getTheTopNode(String langId,out String xpath, bool register)
		{			
			// A non-null langId replaces the stored language; null keeps the constructor's
			// language or the previous one.
			if(langId != null) LanguageLocale = langId;
			if(LanguageLocale != null)
			{
				m_cultureInfo = new CultureInfo(LanguageLocale);				
			}
			else
			{
				// With no language given, the current UI culture supplies both the culture and the
				// language string, for example "en-US".
				m_cultureInfo = CultureInfo.CurrentUICulture;
				m_language = m_cultureInfo.ToString();
			}
			m_LCID= m_cultureInfo.LCID;
			// For language "de-DE" this yields /HELP/LOCALE[@LANGUAGE="de-DE"], which is matched
			// against the LANGUAGE attribute text exactly.
			xpath = "/HELP/LOCALE[@LANGUAGE=\""+m_language+"\"]";
			XmlNode localeNode = m_helpXML.SelectSingleNode(xpath);
			if(localeNode == null)
				return null;
			m_TopNode = localeNode;
            // The XPath is absolute, so it is evaluated from the document root even though it is
            // called on the locale node.
            XmlNode lcidNode = m_TopNode.SelectSingleNode(xpath + "/" + LANG_ID_NAME_SPACE);
			if(lcidNode != null)
			{


                string lcidNode_InnerText = lcidNode.InnerText;

                if (lcidNode_InnerText != null && lcidNode_InnerText.Trim().Length != 0)
                {

                 // A non-blank TKLangID value replaces the culture's LCID; blank or missing text
                 // keeps the culture's value.
                 m_LCID = System.Int32.Parse(lcidNode_InnerText.Trim());

                }
			}
			m_langID_ = "."+m_LCID;
			//Getting ColFilesNodes
            XmlNodeList nl = m_TopNode.SelectNodes(xpath + "/COLLECTIONS" + "//COLLECTION");

			// A locale without at least one COLLECTION is treated as not found, which makes
			// Compile try en-US instead.
			if (nl == null || nl.Count==0)
				return null;
			XmlNode oneNode = nl[0];
			String infile = System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(),
                oneNode.SelectSingleNode("FILE_NAME").InnerText);
			if(infile == null || infile.Trim().Length == 0) return null;
			// Only registration needs the collection file on disk; unregistering proceeds even
			// when the file is gone.
			if(register)
			{
				if(! File.Exists(infile))
				{
					return null;
				}
			}
			return localeNode;
		}
		/// <summary>
		/// Loads the manifest and fills every parallel array, logging each value; returns false
		/// only when the input file is missing or neither the chosen language nor en-US gives a
		/// usable locale, while bad entries are reported through Errors and still return true.
		/// </summary>
		private bool Compile(bool register)
		{
			//Process the XML input file
			LogString = CNLS.loadString("HLP_OPENING_FILE")+ m_xmlInputFileName;
			if(! validateFileExistence(m_xmlInputFileName)) return false;			
			int loopIndex=0;
			// FileShare.ReadWrite lets other processes keep the manifest open, even for writing,
			// while it is read here.
			System.IO.FileStream fil = new System.IO.FileStream(
									m_xmlInputFileName,FileMode.Open,FileAccess.Read,FileShare.ReadWrite
								);
			m_helpXML = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities named in the
			// manifest.
			m_helpXML.XmlResolver = null;
			m_helpXML.Load(fil);
			String xpath;
			// First try uses the constructor's language or the current UI culture; when that
			// fails, the en-US section is tried.
			m_TopNode = getTheTopNode(null,out xpath, register);
			
			if(m_TopNode ==null)
			{
				m_TopNode = getTheTopNode("en-US",out xpath, register);
			}
			if(m_TopNode == null)
				return false;
			// Repeats the TKLangID lookup so m_LCID and m_langID_ match the locale finally chosen.
			XmlNode lcidNode = m_TopNode.SelectSingleNode(xpath+ "/" + LANG_ID_NAME_SPACE);	
			if(lcidNode !=null)
			{
                

                string lcidNode_InnerText = lcidNode.InnerText;
                
                if (lcidNode_InnerText != null && lcidNode_InnerText.Trim().Length != 0)
                {

                    m_LCID = System.Int32.Parse(lcidNode_InnerText.Trim());

                }
			}

			m_langID_ = "." + m_LCID.ToString();
            LogString ="\r\n"+ CNLS.loadString("HLP_EXTRACTING_COLLECTIONS");
			XmlNodeList nl = m_TopNode.SelectNodes(xpath+"/COLLECTIONS"+"//COLLECTION");
			m_colNameSpaces = new string [nl.Count];
			m_colFileNames = new string [nl.Count];
			m_colDescriptions = new string [nl.Count];
			loopIndex=0;
			// Holds the composite key of each accepted entry so a repeated one in the same group
			// is reported; it is cleared before each group.
			System.Collections.SortedList seenKeys = new SortedList();
			foreach(XmlNode aNode in nl)
			{
				// The manifest namespace gets the language suffix, so "MyNS" with LCID 1033
				// becomes "MyNS.1033".
				m_colNameSpaces[loopIndex]= aNode.SelectSingleNode("NAMESPACE").InnerText + m_langID_;
				LogString="\t"+CNLS.loadString("HLP_NAMESPACE_EXTRACTED")+m_colNameSpaces[loopIndex];
				if(m_colNameSpaces[loopIndex] ==null || m_colNameSpaces[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_NAMESPACE");
				}
                // Manifest file names are relative to the DB2 install path returned by
                // DB2Resource.GetTheDB2Path.
                m_colFileNames[loopIndex] = System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(),
					aNode.SelectSingleNode("FILE_NAME").InnerText);
				LogString="\t"+CNLS.loadString("HLP_COLLECTION_EXTRACTED")+m_colFileNames[loopIndex];
				if(m_colFileNames[loopIndex]==null || m_colFileNames[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_COLFILE");
				}
				else
				{
					if(register)
					{
						// A missing file only records an error here; the entry stays in the array,
						// and the non-null Errors later makes HelpRegisterer stop before any
						// registration.
						validateFileExistence(m_colFileNames[loopIndex]);
					}
				}
				m_colDescriptions[loopIndex] = aNode.SelectSingleNode("DESCRIPTION").InnerText ;
				LogString="\t"+CNLS.loadString("HLP_DESCRIPTION_EXTRACTED")+m_colDescriptions[loopIndex]+"\r\n";
				if(m_colDescriptions[loopIndex] ==null || m_colDescriptions[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_COLDESC");
				}
				// Once Errors holds any text, from this entry or an earlier one, the duplicate
				// check is skipped for every remaining entry, since registration will not run
				// anyway.
				if(Errors !=null)
				{
					loopIndex++;
					continue;
				}
				// A collection is identified by namespace plus file, for example
				// "MyNS.1033-C:\DB2\help\col.HxC".
				string key = m_colNameSpaces[loopIndex]+ "-"+m_colFileNames[loopIndex];
				if(seenKeys.Contains(key))
				{
					// On a duplicate loopIndex is not advanced, so the next node is written into
					// the same slot.
					Errors = CNLS.loadString("ERR_DUP_COL")+key;
					continue;
				}
				seenKeys.Add(key,key);
				loopIndex++;
			}
			LogString=CNLS.loadString("HLP_EXTRACTING_TITLES");
			// Titles use namespace, file and TITLE_ID as their identity, so the same file may
			// appear under different IDs.
			nl = m_TopNode.SelectNodes(xpath+"/TITLES"+"//TITLE");
			m_titleNameSpaces = new string [nl.Count];
			m_titleFileNames = new string [nl.Count];
			m_titleIndexFileNames = new string [nl.Count];
			m_titleIDs = new string [nl.Count];
			loopIndex=0;
			seenKeys.Clear();
			foreach(XmlNode aNode in nl)
			{
				m_titleNameSpaces[loopIndex]= aNode.SelectSingleNode("NAMESPACE").InnerText+m_langID_;
				LogString="\t"+CNLS.loadString("HLP_NAMESPACE_EXTRACTED")+m_titleNameSpaces[loopIndex];
				if(m_titleNameSpaces[loopIndex]==null || m_titleNameSpaces[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_TITLENS");
				}
                m_titleFileNames[loopIndex]= System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(),
					aNode.SelectSingleNode("FILE_NAME").InnerText);
				LogString="\t"+CNLS.loadString("HLP_TITLEFILE_EXTRACTED")+m_titleFileNames[loopIndex];
				if(m_titleFileNames[loopIndex]==null || m_titleFileNames[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_TITLEFILE");
				}
				else
				{
					if(register)
					{
						validateFileExistence(m_titleFileNames[loopIndex]);
					}
				}
				string tempStr = aNode.SelectSingleNode("INDEX_FILE_NAME").InnerText;
				if(tempStr ==null || tempStr.Trim().Length==0)
				{
					// A blank index file name is stored as a single space, which RegisterTheTitles
					// trims back to empty and then passes as null.
					m_titleIndexFileNames[loopIndex] = " ";
				}
				else
				{

                    m_titleIndexFileNames[loopIndex] = System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(),
                     tempStr);

					if(register)
					{
						validateFileExistence(m_titleIndexFileNames[loopIndex]);
					}
				}
				LogString="\t"+CNLS.loadString("HLP_TITLEINDEX_EXTRACTED")+m_titleIndexFileNames[loopIndex];
				m_titleIDs[loopIndex] = aNode.SelectSingleNode("TITLE_ID").InnerText ;
				LogString="\t"+CNLS.loadString("HLP_TITLE_ID_EXTRACTED")+m_titleIDs[loopIndex]+"\r\n";
				if(m_titleIDs[loopIndex]==null || m_titleIDs[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_TITLEID");
				}
				if(Errors !=null)
				{
					loopIndex++;
					continue;
				}
				string key = m_titleNameSpaces[loopIndex]+ "-"+m_titleFileNames[loopIndex]
							+"-"+m_titleIDs[loopIndex];
				if(seenKeys.Contains(key))
				{
					Errors = CNLS.loadString("ERR_DUP_TITLE")+key;
					continue;
				}
				seenKeys.Add(key,key);
				loopIndex++;
			}
			LogString=CNLS.loadString("HLP_EXTRACTING_PLUGINS");
			nl = m_TopNode.SelectNodes(xpath+"/PLUGINS"+"//PLUGIN");
            m_plugParentNameSpaces = new string[nl.Count];
			m_plugChildNameSpaces = new string [nl.Count];
			m_plugHXAFileNames = new string[nl.Count];
			m_plugChildHXTFile = new string [nl.Count];
			loopIndex=0;
            seenKeys.Clear();
			foreach(XmlNode aNode in nl)
			{
				// The parent namespace is taken as written with no language suffix, while the
				// child namespace gets m_langID_.
				m_plugParentNameSpaces[loopIndex]= aNode.SelectSingleNode("PARENT_NAMESPACE").InnerText ;
				LogString="\t"+CNLS.loadString("HLP_PARENT_NAMESPACE_EXTRACTED")+m_plugParentNameSpaces[loopIndex];
				if(m_plugParentNameSpaces[loopIndex]==null || m_plugParentNameSpaces[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_PLUGNS");
				}
				m_plugChildNameSpaces[loopIndex]= aNode.SelectSingleNode("CHILD_NAMESPACE").InnerText+m_langID_;
				LogString="\t"+CNLS.loadString("HLP_CHILD_NAMESPACE_EXTRACTED")+m_plugChildNameSpaces[loopIndex];
				if(m_plugChildNameSpaces[loopIndex]==null || m_plugChildNameSpaces[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_PLUGCNS");
				}
				m_plugHXAFileNames[loopIndex]= System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(),
					aNode.SelectSingleNode ("HXA_FILE_NAME").InnerText);
				LogString="\t"+CNLS.loadString("HLP_HXAFILE_NAME_EXTRACTED")+m_plugHXAFileNames[loopIndex];
				if(m_plugHXAFileNames[loopIndex]== null || m_plugHXAFileNames[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_PLUGHXA");
				}
				else
				{
					if(register)
					{
						validateFileExistence(m_plugHXAFileNames[loopIndex]);
					}
				}
				string tmp = aNode.SelectSingleNode("HXT_FILE_NAME").InnerText ;
                
                // An empty value or "_default" in any case becomes the literal "_DEFAULT"; any
                // other value is resolved under the DB2 path and checked for existence when
                // registering.
                if(tmp == null || tmp.Length==0 ||tmp.Trim().ToUpper().Equals("_DEFAULT"))
				{
					m_plugChildHXTFile[loopIndex] = "_DEFAULT";
				}
				else
				{
                    tmp = System.IO.Path.Combine(db2vc_cpp.DB2Resource.GetTheDB2Path(), tmp);
					m_plugChildHXTFile[loopIndex] = tmp;
					if(register)
					{
						validateFileExistence(m_plugChildHXTFile[loopIndex]);
					}
				}
				LogString="\t"+CNLS.loadString("HLP_HXTFILE_NAME_EXTRACTED")+m_plugChildHXTFile[loopIndex]+"\r\n";				
				if(Errors !=null)
				{
					loopIndex++;
					continue;
				}
				// All four plug-in fields form the key, so the same child under a different parent
				// is not a duplicate.
				string key = m_plugParentNameSpaces[loopIndex]+ "-"+m_plugChildNameSpaces[loopIndex]
					+"-"+m_plugHXAFileNames[loopIndex]
					+"-"+m_plugChildHXTFile[loopIndex];
				if(seenKeys.Contains(key))
				{
					Errors = CNLS.loadString("ERR_DUP_PLUGIN")+key;
					continue;
				}
				seenKeys.Add(key,key);
				loopIndex++;
			}
			LogString=CNLS.loadString("HLP_EXTRACTING_FILTERS");
			nl = m_TopNode.SelectNodes(xpath+"/FILTERS"+"//FILTER");
			m_filterTitles = new string [nl.Count];
			m_filterValues = new string [nl.Count];
			m_filterAttributes = new string [nl.Count];
			m_filterNameSpaces = new string [nl.Count];
			loopIndex=0;
			seenKeys.Clear();
			foreach(XmlNode aNode in nl)
			{
				m_filterNameSpaces[loopIndex]= aNode.SelectSingleNode("NAMESPACE").InnerText+m_langID_;
				LogString="\t"+CNLS.loadString("HLP_NAMESPACE_EXTRACTED")+m_filterNameSpaces[loopIndex];
				if(m_filterNameSpaces[loopIndex] ==null || m_filterNameSpaces[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_FILTERNS");
				}
				m_filterTitles[loopIndex]= aNode.SelectSingleNode("FILTER_TITLE").InnerText ;
				LogString="\t"+CNLS.loadString("HLP_FILTER_TITLE")+m_filterTitles[loopIndex];
				if(m_filterTitles[loopIndex] ==null || m_filterTitles[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_FILTERTITLE");
				}
				m_filterValues[loopIndex] = (aNode.SelectSingleNode("FILTER_VALUE").InnerText) ;
				LogString="\t"+CNLS.loadString("HLP_FILTER_VALUES")+m_filterValues[loopIndex];
				if(m_filterValues[loopIndex]==null || m_filterValues[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_FILTERVALUE");
				}
				m_filterAttributes[loopIndex] = (aNode.SelectSingleNode("FILTER_ATTRIBUTE").InnerText) ;
				LogString="\t"+CNLS.loadString("HLP_FILTER_ATTRIBUTES")+m_filterAttributes[loopIndex];
				if(m_filterAttributes[loopIndex]==null || m_filterAttributes[loopIndex].Trim().Length==0)
				{
					Errors = CNLS.loadString("ERR_INVALID_FILTERATTR");
				}
				if(Errors !=null)
				{
					loopIndex++;
					continue;
				}
				// The key joins namespace, title, value and attribute for the duplicate check.
				string key = m_filterNameSpaces[loopIndex]+ "-"+m_filterTitles[loopIndex]
					+"-"+m_filterValues[loopIndex]
					+m_filterAttributes[loopIndex];
				if(seenKeys.Contains(key))
				{
					Errors = CNLS.loadString("ERR_DUP_FILTER")+key;
					continue;
				}
				seenKeys.Add(key,key);
				loopIndex++;
			}
			// Reaching here means parsing finished; callers still have to check Errors to know
			// whether any entry was invalid.
			LogString = "\r\n";
			return true;
		}
		/// <summary>
		/// Removes each listed namespace that is currently registered, in one transaction; names
		/// not registered are skipped silently, and any exception reverts the whole batch and
		/// records an error.
		/// </summary>
		private void removeNameSpaces(string[] nameSpaces)
		{
			
			if(Errors != null) return;
			try
			{
			    m_objRegSession.CreateTransaction("");
				for(int loopIndex=0;loopIndex<nameSpaces.Length;loopIndex++)
				{
					if(m_objReg.IsNamespace(nameSpaces[loopIndex]))
					{
						m_objReg.RemoveNamespace(nameSpaces[loopIndex]);
						LogString = CNLS.loadString("HLP_REMOVING_NAME_SPACE")+nameSpaces[loopIndex];
					}
				}
				m_objRegSession.CommitTransaction();
			}
			catch(System.Exception e)
			{
				m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
        
		/// <summary>
		/// Registers each collection namespace with its collection file and description in a single
		/// transaction, advancing the progress bar once per entry; with register false it only
		/// removes the collection namespaces.
		/// </summary>
		private void RegisterNameSpaceAndCollections(bool register)
		{
			if(Errors != null) return;
			//Run the registeration stuff here
			try
			{
				if(!register)
				{
					removeNameSpaces(m_colNameSpaces);
					return;
				}
				m_objRegSession.CreateTransaction("");
				for(int loopIndex=0;loopIndex<m_colNameSpaces.Length;loopIndex++)
				{
					String colFileNameStr = m_colFileNames[loopIndex];

					LogString=CNLS.loadString("HLP_REGISTERING_NAMESPACE")+m_colNameSpaces[loopIndex]
								+"/"+colFileNameStr + "/"+ m_colDescriptions[loopIndex];
					m_objReg.RegisterNamespace(m_colNameSpaces[loopIndex],colFileNameStr,
						m_colDescriptions[loopIndex]);
					m_pBar.PerformStep();
				}
				m_objRegSession.CommitTransaction();
			}
			catch(System.Exception e)
			{
				m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
		/// <summary>
		/// Registers or removes each title's help file in one transaction; a title whose namespace
		/// is not registered is skipped with a warning, and per-title failures are logged as
		/// warnings so they do not revert the other titles.
		/// </summary>
		private void RegisterTheTitles(bool register)
		{
			if(Errors != null) return;
			//Run the registeration stuff here
			try
			{
				m_objRegSession.CreateTransaction("");
				for(int loopIndex=0;loopIndex<m_titleNameSpaces.Length;loopIndex++)
				{
					// Titles depend on their collection namespace, so
					// RegisterNameSpaceAndCollections has to run before this in registration and
					// after it in removal.
					if(! m_objReg.IsNamespace(m_titleNameSpaces[loopIndex]))
					{
						LogString = CNLS.loadString("HLP_WARNING_NO_TITLE_NAMESPACE")
										+ m_titleNameSpaces[loopIndex];
						continue;
					}
					if(register)
					{
						LogString=CNLS.loadString("HLP_REGISTERING_TITLES")+m_titleNameSpaces[loopIndex]
							+"/"+m_titleFileNames[loopIndex]+"/"+m_titleIndexFileNames[loopIndex];
						// Turns the " " placeholder from Compile into null, so a title without an
						// index file registers with no index.
						string tmp = m_titleIndexFileNames[loopIndex].Trim();
						if(tmp !=null && tmp.Length == 0)
						{
							tmp = null;
						}
						try
						{
						    // The title is registered for the LCID in m_LCID, the same value
						    // RemoveHelpFile uses later, so removal finds what was registered.
						    m_objReg.RegisterHelpFileSet(m_titleNameSpaces[loopIndex],
								m_titleIDs[loopIndex],
								m_LCID,
								m_titleFileNames[loopIndex],
								tmp,null,
								null,0,0,0,0);
						}
						catch(System.Exception e)
						{
							LogString=CNLS.loadString("HLP_TITLE_WARNING_REG")
											+ m_titleIDs[loopIndex]
											+ "/"
											+ m_titleNameSpaces[loopIndex] 
											+ "/"
											+ m_titleFileNames[loopIndex]
											+ "/"
											+ m_titleIndexFileNames[loopIndex]
											+ " >>>"
											+ e.Message;
							//ignore errors
						}
					}
					else
					{
						LogString=CNLS.loadString("HLP_UNREGISTERING_TITLES")+m_titleNameSpaces[loopIndex]
							+"/"+m_titleFileNames[loopIndex];
						try
						{
                            m_objReg.RemoveHelpFile(m_titleNameSpaces[loopIndex],
								m_titleIDs[loopIndex],m_LCID);
						}
						catch(System.Exception e)
						{
							LogString=CNLS.loadString("HLP_WARNING_TITLE_UNREG")
											+ m_titleNameSpaces[loopIndex] 
											+ "/"
											+ m_titleFileNames[loopIndex]
											+ " >>>"
											+ e.Message;
							//ignore errors
						}
					}
					m_pBar.PerformStep();
				}
				m_objRegSession.CommitTransaction();
			}
			catch(System.Exception e)
			{
				m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
		/// <summary>
		/// Registers or removes plug-ins that link a child namespace into a parent namespace, in
		/// one transaction; a plug-in is skipped with a warning unless both namespaces are
		/// registered, and per-plug-in failures are only logged.
		/// </summary>
		private void RegisterThePlugins(bool register)
		{
			
			if(Errors != null) return;
			//Run the registeration stuff here
			try
			{
				m_objRegSession.CreateTransaction("");
				// The plug-in interface is requested from the session after the transaction is
				// opened, so its calls are part of that transaction.
				MSHelpServices.IHxPlugIn plugInRegInt = 
				(MSHelpServices.IHxPlugIn)m_objRegSession.GetRegistrationObject( MSHelpServices.HxRegisterSession_InterfaceType.se_HxRegInt_PlugIn);
				for(int loopIndex=0;loopIndex<m_plugParentNameSpaces.Length;loopIndex++)
				{
					if(! m_objReg.IsNamespace(m_plugParentNameSpaces[loopIndex]))
					{
						LogString = CNLS.loadString("HLP_WARNING_NO_PLUGP_NAMESPACE")
										+ m_plugParentNameSpaces[loopIndex];
						continue;
					}
					if(! m_objReg.IsNamespace(m_plugChildNameSpaces[loopIndex]))
					{
						LogString = CNLS.loadString("HLP_WARNING_NO_PLUGC_NAMESPACE")
										+ m_plugChildNameSpaces[loopIndex];
						continue;
					}
					if(register)
					{
						LogString=CNLS.loadString("HLP_REGISTERING_PLUGINS")
										+m_plugParentNameSpaces[loopIndex]
										+ "/"
										+m_plugChildNameSpaces[loopIndex]
										+ "/"
										+  m_plugChildHXTFile[loopIndex]
										+ "/"
										+ m_plugHXAFileNames[loopIndex];
						try
						{
                            // The second argument is always "_DEFAULT"; the child HXT argument is
                            // either a full path or "_DEFAULT" as set by Compile.
                            plugInRegInt.RegisterHelpPlugIn(m_plugParentNameSpaces[loopIndex],
                                                "_DEFAULT",
                                                m_plugChildNameSpaces[loopIndex],
                                                m_plugChildHXTFile[loopIndex],
                                                m_plugHXAFileNames[loopIndex], 0);
						}
						catch(System.Exception e)
						{
							LogString =CNLS.loadString("HLP_WARNING_REG_NOTOK")
										+m_plugParentNameSpaces[loopIndex]
										+ "/"
										+m_plugChildNameSpaces[loopIndex]
										+ "/"
										+ m_plugChildHXTFile[loopIndex]
										+ "/"
										+ m_plugHXAFileNames[loopIndex]
										+ e.Message;
							//ignore errors
						}
					}
					else
					{
						LogString=CNLS.loadString("HLP_UNREGISTERING_PLUGINS")
							+m_plugParentNameSpaces[loopIndex]
							+ "/"
							+m_plugChildNameSpaces[loopIndex]
							+ "/"
							+m_plugChildHXTFile[loopIndex]
							+ "/"
							+ m_plugHXAFileNames[loopIndex];
						try
						{
						    plugInRegInt.RemoveHelpPlugIn(m_plugParentNameSpaces[loopIndex],
																"_DEFAULT",
																m_plugChildNameSpaces[loopIndex],
																m_plugChildHXTFile[loopIndex],
																m_plugHXAFileNames[loopIndex]);

						}
						catch(System.Exception e)
						{
							LogString=CNLS.loadString("HLP_WARNING_UNREG")
								+m_plugParentNameSpaces[loopIndex]
								+ "/"
								+m_plugChildNameSpaces[loopIndex]
								+ "/"
								+ m_plugChildHXTFile[loopIndex]
								+ "/"
								+ m_plugHXAFileNames[loopIndex]
								+ " "
								+ e.Message;
							//ignore errors
						}
					}
					m_pBar.PerformStep();
				}
				m_objRegSession.CommitTransaction();
			}
			catch(System.Exception e)
			{
				m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
		/// <summary>
		/// Registers or removes each filter under its namespace in one transaction; filters whose
		/// namespace is not registered are skipped with a warning, and per-filter failures are only
		/// logged.
		/// </summary>
		private void RegisterTheFilters(bool register)
		{
			if(Errors != null) return;
			//Run the registeration stuff here
			try
			{
				m_objRegSession.CreateTransaction("");
				MSHelpServices.IHxFilters filterRegInt = 
				(MSHelpServices.IHxFilters)m_objRegSession.GetRegistrationObject( MSHelpServices.HxRegisterSession_InterfaceType.se_HxRegInt_Filter);
				for(int loopIndex=0;loopIndex<m_filterNameSpaces.Length;loopIndex++)
				{
					if(! m_objReg.IsNamespace(m_filterNameSpaces[loopIndex]))
					{
						LogString = CNLS.loadString("HLP_WARNING_NO_FILT_NAMESPACE")+
									m_filterNameSpaces[loopIndex]+"/"+m_filterTitles[loopIndex];
						
						continue;
					}
					// SetNamespace must come before RegisterFilter or RemoveFilter, because those
					// calls take only the title and act on the namespace last set.
					filterRegInt.SetNamespace(m_filterNameSpaces[loopIndex]);
					// Builds the filter expression with both parts quoted, for example attribute
					// DocSet and value DB2 give "DocSet"="DB2".
					string strFilter =
						"\"" + m_filterAttributes[loopIndex]+"\"=\""+m_filterValues[loopIndex]+"\"";
					
					if(register)
					{
						LogString =CNLS.loadString("HLP_REGISTERING_FILTERS")+ m_filterNameSpaces[loopIndex]+"/"+
									m_filterTitles[loopIndex];
						try
						{
							filterRegInt.RegisterFilter(m_filterTitles[loopIndex],
								strFilter);
						}
						catch(System.Exception e)
						{
							LogString =CNLS.loadString("HLP_FILT_WARNING")+
								m_filterNameSpaces[loopIndex]+"/"+
								m_filterTitles[loopIndex]
								+ " >>>" + e.Message;
							
							//ignore errors
						}
					}
					else
					{
						LogString =CNLS.loadString("HLP_UNREGISTERING_FILTERS")+m_filterNameSpaces[loopIndex]+"/"+
									m_filterTitles[loopIndex];
						try
						{
							filterRegInt.RemoveFilter(m_filterTitles[loopIndex]);

						}
						catch(System.Exception e)
						{
							LogString =CNLS.loadString("HLP_WARN_FLT_UNREG")+
								m_filterNameSpaces[loopIndex]+"/"+
								m_filterTitles[loopIndex]
								+ " >>>" + e.Message;
							
							//ignore errors
						}
					}
					m_pBar.PerformStep();
				}
				m_objRegSession.CommitTransaction();
			}
			catch(System.Exception e)
			{
				m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
		/// <summary>
		/// Runs in reverse of registration order: titles, plug-ins and filters are skipped when
		/// their namespace is not registered, so removing collection namespaces first would leave
		/// them behind.
		/// </summary>
		private void _UnRegister()
		{
			//order is important
			//First Unregister filters
			RegisterTheFilters(false);
			RegisterThePlugins(false);
			RegisterTheTitles(false);
			RegisterNameSpaceAndCollections(false);
			if(Errors==null)
			{
				LogString = "\r\n"+CNLS.loadString("HLP_UNREG_COMPLETED_WITH_SUCCESS")+"\r\n";
			}
		}
		/// <summary>
		/// Clears any earlier registration of the same entries before registering, so running it
		/// twice does not leave stale entries; each phase still returns early if an earlier one
		/// recorded an error.
		/// </summary>
		private void _Register()
		{
			//First let us unregister all
			LogString = "\r\n"+CNLS.loadString("HLP_UNREGISTERATION_FOR_REGISTER");
			// The success message from _UnRegister is logged here too when the cleanup passes.
			_UnRegister();
			RegisterNameSpaceAndCollections(true);
			RegisterTheTitles(true);
			RegisterThePlugins(true);
			RegisterTheFilters(true);
			if(Errors==null)
			{
				LogString = "\r\n"+CNLS.loadString("HLP_COMPLETED_WITH_SUCCESS");
			}
		}
		public void Register()
		{
			//Start processing
			LogString = "\r\n"+CNLS.loadString("HLP_DIVIDER")+"\r\n";
			LogString=CNLS.loadString("HLP_REG_STARTING")+System.DateTime.Now.ToString();
			HelpRegisterer(true);
		}
		public void UnRegister()
		{
			//Start processing
			LogString=CNLS.loadString("HLP_STARTING_REMOVAL")+System.DateTime.Now.ToString();
			HelpRegisterer(false);
		}
		/// <summary>
		/// Shared path for Register and UnRegister: parse the manifest, stop on any parse or
		/// validation error, then open the session, size the progress bar and run the matching
		/// sequence.
		/// </summary>
		private void HelpRegisterer(bool register)
		{
			if(! Compile(register))
			{
				return;
			}
			// Compile can return true with errors recorded, so this check is what keeps invalid
			// manifest entries from reaching the registry.
			if(Errors != null) return;
			try
			{
				// Obtaining the basic interface is wrapped in its own short transaction; each
				// later phase opens a fresh one.
				m_objRegSession = new MSHelpServices.HxRegisterSessionClass();
				m_objRegSession.CreateTransaction("");
				m_objReg = (MSHelpServices.IHxRegister)m_objRegSession.GetRegistrationObject(MSHelpServices.HxRegisterSession_InterfaceType.se_HxRegInt_Basic);
				m_objRegSession.CommitTransaction();
				//Progress Bar
				m_pBar.Maximum = (m_plugParentNameSpaces.Length + m_colNameSpaces.Length + m_titleNameSpaces.Length + m_filterNameSpaces.Length+1)*10;
				// A one-unit nudge so the bar shows movement before the first step.
				m_pBar.Increment(1);
				if(! register)
				{
					_UnRegister();
				}
				else
				{
					_Register();
				}
                
				// Final step after all phases finish.
				m_pBar.PerformStep();
			}

			catch(System.Exception e)
			{
				// If creating the session itself failed, m_objRegSession may still be null here,
				// so there is nothing to revert.
				if(m_objRegSession != null)
					m_objRegSession.RevertTransaction();
				Errors = CNLS.loadString("ERR_REG_FAILED")+HelpLogFullFileName+"\r\n" +e.Message;
			}
		}
		/// <summary>
		/// Evaluates the XPath against the whole loaded document and returns the first match's
		/// text; m_helpXML must already be loaded by Compile.
		/// </summary>
		private string findValue(string xpath)
		{
			XmlNode valueNode = m_helpXML.SelectSingleNode(xpath);
			return valueNode.InnerText ;
			
		}
		/// <summary>
		/// Returns the text of every node matching xpath relative to topNode, in document order, or
		/// an empty array when nothing matches.
		/// </summary>
		private string [] findValues(string xpath,XmlNode topNode)
		{
			string [] values;
			XmlNodeList nl = topNode.SelectNodes(xpath);
			values = new string [nl.Count];
			int loop=0;
			foreach(XmlNode valNode in nl)
			{				
				values[loop] = valNode.InnerText;
				loop++;
			}
			return values;
		}
	}
}
