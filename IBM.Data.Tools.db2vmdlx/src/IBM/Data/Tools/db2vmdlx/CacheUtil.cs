/*
 * Keeps an in-memory XML cache of database connections and the server objects read through them,
 * together with the add-in's user settings. InitializeDom must run first: it loads the cache file,
 * or rebuilds it from a template, and merges passwords back in from a separate encrypted file. A
 * connection is then chosen with setConn or setInstanceConn, which stores the connection's XPath,
 * name and routine-source folder in fields. Later lookups and ProcessResult build their XPath from
 * those fields. ProcessResult folds each task's DataSet into the chosen connection and writes
 * routine bodies to files named by a BLOCKPATH attribute. saveToFileSystem writes the cache and
 * the user settings back, with passwords split out again.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.db2vmdlx
{
    /// <summary>
    /// Holds the cache as a single XmlDocument, CACHE/DATACONN. Each connection has one
    /// child element per object type, and each of those starts with a FILTER child. Most members
    /// work relative to the connection chosen by setConn, whose path is kept in connXPath.
    /// </summary>
    public class CacheUtil
    {
        private String commonXpath;
        /// <summary>
        /// Full XPath of the connection chosen by setConn or setInstanceConn. While it is null,
        /// string concatenation treats it as empty, so the paths built from it start at the
        /// document root and match no connection.
        /// </summary>
        private String connXPath;
        /// <summary>
        /// Full path of the cache file, set by InitializeDom. setConn takes the routine-source
        /// folder from its directory, and saveToFileSystem writes the document to it.
        /// </summary>
        private String cacheLocation;
        /// <summary>
        /// Folder of routine source files for the chosen connection: &lt;cache
        /// folder&gt;\server_files\&lt;connName&gt;. GET_ROUTINE_SOURCE writes files here and
        /// removeConnection deletes them.
        /// </summary>
        private String routineSourceLocation;
        /// <summary>
        /// One trace object shared by every instance. It is used only by ProcessResult.
        /// </summary>
        private static CTrace traceMethodProcessResults = new CTrace();

        /// <summary>
        /// Name of the chosen connection. createCacheLocation(true) uses it to name the routine
        /// folder, and ProcessResult passes it on in its result.
        /// </summary>
        private String connName;

        // instance of the DataSet and DOM for the model
        internal System.Xml.XmlDocument domInstance;

        public CacheUtil()
        {
            // Gives "CACHE/DATACONN". This is relative to the document, and every
            // connection lookup adds a [@DBCONNNAME="..."] predicate to it.
            commonXpath = CacheElem.CACHE.ToString()
                          + "/"
                          + CacheElem.DATACONN.ToString();
            // No connection is chosen until setConn or setInstanceConn finds one.
            connXPath = null;
            connName = null;
        }

        // the template's folder that holds the objects of a type: TABLES, VIEWS, PROCEDURES or FUNCTIONS
        private static String folderOf(ObjectType objectType)
        {
            switch (objectType)
            {
                case ObjectType.TABLES: return CacheElem.TABLES.ToString();
                case ObjectType.VIEWS: return CacheElem.VIEWS.ToString();
                case ObjectType.PROCEDURES: return CacheElem.PROCEDURES.ToString();
                case ObjectType.FUNCTIONS: return CacheElem.FUNCTIONS.ToString();
            }
            // Any other type, such as NONE or ALL, gets its own name plus "S". The template builds
            // no such folder, so paths built from it select nothing.
            return objectType.ToString() + "S";
        }

        /// <summary>
        /// Builds an empty cache: an XML declaration and a CACHE root carrying VERSION, CLIENT and
        /// DESCRIPTION attributes, with no DATACONN children yet. InitializeDom calls it only on a
        /// fresh domInstance, when the cache file is missing or reported as an older version.
        /// </summary>
        private void createCacheTemplate()
        {
            // Uses the encoding from _CNLS.getXmlEncoding for the declaration, and falls back to
            // ISO-8859-1 when that value is null or empty.
            String encoding = _CNLS.getXmlEncoding();
            if (encoding == null || encoding.Length == 0)
                encoding = "ISO-8859-1";

            // The empty standalone argument leaves the standalone attribute out of the
            // declaration.
            XmlDeclaration declNode = domInstance.CreateXmlDeclaration(
                                      "1.0", encoding,
                                      "");
            if (declNode != null)
                domInstance.AppendChild(declNode);

            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.CACHE.ToString(),
                                                      "");

            XmlAttribute att = domInstance.CreateAttribute(CacheElem.VERSION.ToString());
            if (att != null)
            {
                att.Value = "1";
                rootNode.Attributes.Append(att);
            }

            att = domInstance.CreateAttribute(CacheElem.CLIENT.ToString());
            if (att != null)
            {
                att.Value = "IBM DB2 Development Add-In";
                rootNode.Attributes.Append(att);
            }

            att = domInstance.CreateAttribute(CacheElem.DESCRIPTION.ToString());
            if (att != null)
            {
                att.Value = "IBM DB2 User Cache";
                rootNode.Attributes.Append(att);
            }

            // The root is appended after the declaration so that the declaration stays the first
            // node of the document.
            domInstance.AppendChild(rootNode);
        }

        /// <summary>
        /// Returns through the ref argument a new FILTER element that is not yet attached. It holds
        /// the filter's values, or stays empty when filter is null. A new node is made on each call
        /// because a node can sit in only one place in the tree.
        /// </summary>
        private void createFilterNode(Filter filter, ref XmlNode filterNode)
        {
            filterNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.FILTER.ToString(),
                                                      "");
            if (filter != null)
                XmlObjectUtil.setNodeFromFilter(domInstance, filter, ref filterNode);
        }

        /// <summary>
        /// Appends a new DATACONN to the cache root at once, with TABLES, VIEWS, PROCEDURES and
        /// FUNCTIONS folders, each holding its own FILTER built from the same filter. The caller
        /// must still set the connection's attributes. The document must already have a root, so
        /// InitializeDom has to have run.
        /// </summary>
        private XmlNode createDataConnectionTemplate(Filter filter)
        {
            XmlNode dataConnNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.DATACONN.ToString(),
                                                      "");
            domInstance.DocumentElement.AppendChild(dataConnNode);

            XmlNode filterNode = null;
            // A fresh FILTER is made before each folder, because appending one node a second time
            // would move it away from the earlier folder instead of copying it.
            createFilterNode(filter, ref filterNode);
            XmlNode parentNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.TABLES.ToString(),
                                                      "");
            parentNode.AppendChild(filterNode);
            dataConnNode.AppendChild(parentNode);

            createFilterNode(filter, ref filterNode);
            parentNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.VIEWS.ToString(),
                                                      "");
            parentNode.AppendChild(filterNode);
            dataConnNode.AppendChild(parentNode);

            createFilterNode(filter, ref filterNode);
            parentNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.PROCEDURES.ToString(),
                                                      "");
            parentNode.AppendChild(filterNode);
            dataConnNode.AppendChild(parentNode);

            createFilterNode(filter, ref filterNode);
            parentNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.FUNCTIONS.ToString(),
                                                      "");
            parentNode.AppendChild(filterNode);
            dataConnNode.AppendChild(parentNode);

            return dataConnNode;
        }

        // create the domInstance for the model or load it from the cache file.
        internal bool InitializeDom()
        {
            // The result comes from two phases, cache file then user options. The second phase can
            // overwrite it: it sets false when there is no config path, no USEROPTIONS node or an
            // exception, and true when the settings template converts. Loading an existing
            // user-options file leaves the cache phase's value.
            bool retVal = false;

            // first get the cache location
            cacheLocation = FileUtil.getDefaultCacheLocation(true);
            // With no cache location, domInstance is not replaced, and only the user-settings
            // phase runs.
            if (cacheLocation != null && cacheLocation.Length != 0)
            {
                // create the XML document for the cache
                domInstance = new XmlDocument();

                bool olderVersionExists = false;
                FileUtil.olderFileExists(cacheLocation, CacheElem.CACHE.ToString(), out olderVersionExists);
                // A missing file, or one that FileUtil.olderFileExists flags as older, is replaced
                // by a new template. The old content is not read, and the next saveToFileSystem
                // overwrites the file.
                if (!File.Exists(cacheLocation) || olderVersionExists)
                {
                    // createCacheLocation(false) only ensures the IBM\vsnet folders exist. If it
                    // fails, domInstance stays an empty document with no root and the result is
                    // false.
                    if (createCacheLocation(false))
                    {
                        createCacheTemplate();
                        retVal = true;
                    }
                }
                else
                {
                    try
                    {
                        // Passwords live in a separate encrypted file, since saveToFileSystem
                        // strips them before saving. After loading, they are decrypted and written
                        // back into the document.
                        domInstance.Load(cacheLocation);
                        // Check to see if passwords file exists, and merge it with cachedoc.
                        String strPasswords = FileUtil.getDefaultCacheLocation(false) + @"\passwords.txt";
                        string attributes;
                        // The result now follows the decryption. A cache that loaded but whose
                        // passwords file could not be decrypted still reports false.
                        retVal = EncryptionUtil.FileDecrypt(strPasswords, out attributes);
                        if (retVal && attributes != null && attributes.Length != 0)
                        {
                            retVal = XmlObjectUtil.setPasswords(attributes, ref domInstance);
                        }
                    }
                    catch (Exception)
                    {
                        // A parse, load or decryption error makes this phase report false.
                        retVal = false;
                    }
                }
            }

            // The user-settings phase runs whether or not the cache phase succeeded.
            String cfgLocation = FileUtil.getDefaultRegFileLocation();
            if (cfgLocation == null || cfgLocation.Length == 0)
                retVal = false;
            else
            {
                try
                {
                    // userOptions.xml sits in the same default cache folder as passwords.txt.
                    String usrCacheLocation = FileUtil.getDefaultCacheLocation(false) + "\\userOptions.xml";

                    bool olderVersionExists = false;
                    FileUtil.olderFileExists(usrCacheLocation, UserSettings.USEROPTIONS.ToString(), out olderVersionExists);
                    // With no usable user file, the USEROPTIONS element of the admin config file
                    // at AddInSettings/USEROPTIONS seeds the settings.
                    if (!File.Exists(usrCacheLocation) || olderVersionExists)
                    {
                        XmlDocument adminDom = new XmlDocument();
                        adminDom.Load(cfgLocation);

                        String xpath = "/" + UserSettings.AddInSettings.ToString() + "/" + UserSettings.USEROPTIONS.ToString();
                        XmlNode xnNode = adminDom.SelectSingleNode(xpath);
                        if (xnNode != null)
                        {
                            // The node is imported into a new document so that it becomes that
                            // document's root before XmlUtil.fixTemplateToInstance turns it into
                            // the document stored in UserSettingsUtil.UserSettingsAsDom.
                            XmlDocument tempDoc = new XmlDocument();
                            if (tempDoc != null)
                            {
                                    XmlDocument retDoc = new XmlDocument();
                                    XmlNode cloneNode = tempDoc.ImportNode(xnNode, true);
                                    if (cloneNode != null)
                                    {
                                        tempDoc.AppendChild(cloneNode);
                                        if (XmlUtil.fixTemplateToInstance(tempDoc, out retDoc))
                                        {
                                            UserSettingsUtil.UserSettingsAsDom = retDoc;
                                            retVal = true;
                                        }
                                    }
                                
                            }
                            else
                                retVal = false;
                        }
                        else
                            retVal = false;
                    }
                    else 
                    {
                        // Loads into the existing static document. That document must already be
                        // non-null; otherwise the exception is caught below and the result is
                        // false.
                        UserSettingsUtil.UserSettingsAsDom.Load(usrCacheLocation);
                    }
                }
                catch (Exception)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Selects the DATACONN whose DBCONNNAME equals connName. Only when it is found and
        /// converts to a ModelConn are connXPath, connName and routineSourceLocation replaced.
        /// Otherwise the earlier selection stays and modelConn is null.
        /// </summary>
        internal void setConn(String connName,
            out ModelConn modelConn)
        {
            modelConn = null;

            // For "SAMPLE" this gives CACHE/DATACONN[@DBCONNNAME="SAMPLE"], the form that
            // buildXPathForConn also returns.
            String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(node);
                if (modelConn != null)
                {
                    connXPath = xPath;
                    this.connName = connName;
                    // Takes the text before the last backslash of the cache file path, so
                    // cacheLocation must be set and must contain a backslash. For A\B\f.xml and
                    // "SAMPLE", the routine folder is A\B\server_files\SAMPLE.
                    String connDirPath = cacheLocation.Substring(0, cacheLocation.LastIndexOf("\\"));
                    routineSourceLocation = connDirPath + "\\server_files\\" + connName;
                }
            }
        }

        /// <summary>
        /// Replaces domInstance with a new document that holds only a copy of one connection from
        /// dom. dom itself is left as it was. The copy sits under a CACHE root, so the same
        /// connXPath form works on it.
        /// </summary>
        internal void setInstanceConn(XmlDocument dom, String connName,
            out ModelConn modelConn)
        {
            modelConn = null;
            // domInstance is replaced before the lookup. If connName is missing from dom, the
            // instance is left with a bare CACHE root, modelConn is null and the earlier
            // connection fields stay.
            domInstance = new XmlDocument();

            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.CACHE.ToString(),
                                                         "");
            domInstance.AppendChild(rootNode);

           
            String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
            XmlNode node = dom.SelectSingleNode(xPath);
            if (node == null)
                return;

            // ImportNode with deep set to true copies the connection with its folders, filters and
            // cached objects into the new document.
            XmlNode cloneNode = domInstance.ImportNode(node, true);
            if (cloneNode == null)
                return;
            domInstance.DocumentElement.AppendChild(cloneNode);

            if (cloneNode != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(cloneNode);
                if (modelConn != null)
                {
                    connXPath = xPath;
                    this.connName = connName;
                    // The routine folder is a sibling of the cache file, as in setConn. It is
                    // taken from the default folder, since an instance never loads the cache and
                    // so has no cacheLocation.
                    routineSourceLocation = FileUtil.getDefaultCacheLocation(false) + "\\server_files\\" + connName;
                }
            }
        }

        /// <summary>
        /// Replaces domInstance with deep copies of every child of dom's root, which sit under a
        /// new CACHE root. The connection fields are not touched, so the caller selects a
        /// connection afterwards.
        /// </summary>
        internal void setAllConnections(XmlDocument dom)
        {
            domInstance = new XmlDocument();

            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.CACHE.ToString(),
                                                         "");
            domInstance.AppendChild(rootNode);

            // dom must have a root element, since DocumentElement is read directly.
            foreach (XmlNode node in dom.DocumentElement.ChildNodes)
            {
                XmlNode cloneNode = domInstance.ImportNode(node, true);
                domInstance.DocumentElement.AppendChild(cloneNode);
            }
        }
       
        /// <summary>
        /// Returns the whole folder for objectType, its FILTER included, as XML text. It returns
        /// null when the folder holds no object elements, even if the FILTER is present.
        /// </summary>
        internal String getServerObjects(ObjectType objectType, Filter filter)
        {
            String xPath = null;
            XmlNodeList parentNode = null;

            // Object elements are named after the object type itself. For TABLES the path is
            // <connXPath>/TABLES/TABLES, matching the DataSet table names that ProcessResult
            // imports.
            xPath = connXPath + "/" + folderOf(objectType)
                   + "/" + objectType.ToString();

            parentNode = domInstance.SelectNodes(xPath);

            // The first match's parent is the folder, so its OuterXml lists every cached object of
            // this type.
            if (parentNode.Count != 0)
            {
                // return the DOM for the resulting tag for objects
                return parentNode[0].ParentNode.OuterXml;
            }
            return null;
        }

        /// <summary>
        /// Finds the cached object by its schema and name columns and returns that object with its
        /// COLUMNS. It returns null when the object is absent or has no COLUMN rows. It may set
        /// modelConn.PlatformName on the caller's object.
        /// </summary>
        internal String getServerObjectDetails(ObjectType objectType,
                                     String owner,
                                     String uniqueName,
                                     ModelConn modelConn
                                     )
        {
            // create the XPath that will find the select table node
            String schemaColName;
            String objectNameOrIdColName;

            // if we have to get the platform tell from the server connection xml node
            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                // get the node for the server connection
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameStr = null;
                if (connNode != null)
                {
                    platformNameStr = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameStr != null)
                {
                    // Saves the platform read from the connection node into the caller's
                    // modelConn, so later calls skip this lookup.
                    modelConn.PlatformName = getPlatformNameFromString(platformNameStr);
                }
            }

            // The platform must be one that getObjectColumnForPlatform maps. Otherwise both column
            // names are null and the predicate built below is not valid XPath.
            getObjectColumnForPlatform(objectType, modelConn.PlatformName, out schemaColName, out objectNameOrIdColName);

            // for OS/390 SPECIFIC is numeric
            String schemaStringQualifier = "\"";
            String objectStringQualifier = "\"";
            // An XPath literal cannot escape its own quote, so a value that contains a double
            // quote is wrapped in single quotes.
            if (owner.IndexOf("\"") >= 0)
                schemaStringQualifier = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectStringQualifier = "'";

            // For owner ABC, name T1 and TABLES on UDBLUW, the path is
            // <connXPath>/TABLES/TABLES[TABSCHEMA="ABC" and TABNAME="T1"]/COLUMNS/COLUMN.
            String xPath = connXPath + "/" + folderOf(objectType)
                + "/" + objectType.ToString()
                + "[" + schemaColName + "=" + schemaStringQualifier + owner + schemaStringQualifier
                + " and " + objectNameOrIdColName + "=" + objectStringQualifier + uniqueName + objectStringQualifier + "]"
                + "/COLUMNS/COLUMN";

            XmlNodeList parentNode = domInstance.SelectNodes(xPath);

            // The grandparent of a COLUMN is the object element, so the returned XML holds the
            // object's own fields and all of its column rows.
            if (parentNode.Count != 0)
            {
                // return the OuterXml for the grand parent
                return parentNode[0].ParentNode.ParentNode.OuterXml;
            }
            return null;
        }

        /// <summary>
        /// Uses the same schema and name lookup as getServerObjectDetails, but returns the object's
        /// BLOCKPATH attribute. That is the file path GET_ROUTINE_SOURCE wrote. It is null when the
        /// object is absent or its source was never fetched.
        /// </summary>
        internal String getRoutineSource(ObjectType objectType,
                      String owner,
                      String uniqueName,
                      ModelConn modelConn)
        {
            String sourcePath = null;
            String schemaColName;
            String objectNameOrIdColName;

            // if we have to get the platform tell from the server connection xml node
            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                // get the node for the server connection
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameStr = null;
                if (connNode != null)
                {
                    platformNameStr = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameStr != null)
                {
                    modelConn.PlatformName = getPlatformNameFromString(platformNameStr);
                }
            }

            getObjectColumnForPlatform(objectType, modelConn.PlatformName, out schemaColName, out objectNameOrIdColName);

            // for OS/390 SPECIFIC is numeric
            String schemaStringQualifier = "\"";
            String objectStringQualifier = "\"";
            if (owner.IndexOf("\"") >= 0)
                schemaStringQualifier = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectStringQualifier = "'";

            String xPath = connXPath + "/" + folderOf(objectType)
                + "/" + objectType.ToString()
                + "[" + schemaColName + "=" + schemaStringQualifier + owner + schemaStringQualifier
                + " and " + objectNameOrIdColName + "=" + objectStringQualifier + uniqueName + objectStringQualifier + "]";

            // select the parent node for the object we are going to add details to
            XmlNode parentNode = domInstance.SelectSingleNode(xPath);

            if (parentNode != null)
            {
                XmlAttribute blockPathAtt = parentNode.Attributes[CacheElem.BLOCKPATH.ToString()];
                if (blockPathAtt != null)
                    sourcePath = blockPathAtt.Value;
            }
            // return the routine source path
            return sourcePath;
        }

        // get the list of connection names for providing editing options
        // in the model explorer
        public ArrayList getAllConnectionNames()
        {
            // getAllConnections returns only shallow connection elements, which is enough to read
            // the names. The list is null when no connection XML came back.
            String connsStr = getAllConnections();
            ArrayList retArray = null;
            if (connsStr != null && connsStr.Length != 0)
            {
                retArray = XmlObjectUtil.getConnectionNamesFromXml(connsStr);
            }

            return retArray;
        }

        // get the type of object from the string passed in
        public void getObjectTypeFromString(String objectName, out ObjectType objectType)
        {
            // the default value of zero
            objectType = ObjectType.NONE;
            // The comparisons are ordinal and case-sensitive, and only the four plural folder
            // names match. "TABLES" gives TABLES, while "tables" or "TABLE" gives NONE.
            if (String.Compare(objectName, ObjectType.TABLES.ToString()) == 0)
            {
                objectType = ObjectType.TABLES;
            }
            if (String.Compare(objectName, ObjectType.VIEWS.ToString()) == 0)
            {
                objectType = ObjectType.VIEWS;
            }
            if (String.Compare(objectName, ObjectType.PROCEDURES.ToString()) == 0)
            {
                objectType = ObjectType.PROCEDURES;
            }
            if (String.Compare(objectName, ObjectType.FUNCTIONS.ToString()) == 0)
            {
                objectType = ObjectType.FUNCTIONS;
            }
        }

        // get the object platform name from string passed in
        public DbPlatformName getPlatformNameFromString(String platformNameStr)
        {
            // the default value of NONE
            DbPlatformName dbPlatformName = DbPlatformName.NONE;
            // The comparisons ignore case: "udbluw" gives UDBLUW. Any text that matches none of
            // the six names gives NONE.
            if (String.Compare(platformNameStr, DbPlatformName.IDS.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.IDS;
            }
            if (String.Compare(platformNameStr, DbPlatformName.UDB400.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.UDB400;
            }
            if (String.Compare(platformNameStr, DbPlatformName.UDBOS390.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.UDBOS390;
            }
            if (String.Compare(platformNameStr, DbPlatformName.UDBUNIX.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.UDBUNIX;
            }
            if (String.Compare(platformNameStr, DbPlatformName.UDBZOS.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.UDBZOS;
            }
            if (String.Compare(platformNameStr, DbPlatformName.UDBLUW.ToString(), true) == 0)
            {
                dbPlatformName = DbPlatformName.UDBLUW;
            }
            return dbPlatformName;
        }

        // provide the column names that correspond to the schema & object name for all platforms
        public void getObjectColumnForPlatform(ObjectType objectType, DbPlatformName platformName, out String schemaColName, out String objectNameOrIdColName)
        {
            // Both names stay null for NONE or any unlisted platform, and for object types other
            // than the four folders. Callers that build XPath from them need a mapped platform.
            schemaColName = null;
            objectNameOrIdColName = null;
            // All three branches map tables and views to TABSCHEMA/TABNAME and functions to
            // FUNCSCHEMA/SPECIFICNAME. They differ only for procedures: UDBOS390 and UDBZOS key
            // them by PROCNAME, the others by SPECIFICNAME.
            switch (platformName)
            {
                case DbPlatformName.IDS:
                case DbPlatformName.UDB400:
                case DbPlatformName.UDBUNIX:
                case DbPlatformName.UDBLUW:
                    // 400, Unix, UDB column names based on the object type
                    if (objectType == ObjectType.TABLES || objectType == ObjectType.VIEWS)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.PROCEDURES)
                    {
                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }

                    if (objectType == ObjectType.FUNCTIONS)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    break;
                case DbPlatformName.UDBOS390:
                    // OS/390 column names based on the object type
                    if (objectType == ObjectType.TABLES || objectType == ObjectType.VIEWS)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.PROCEDURES)
                    {
                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "PROCNAME";
                    }

                    if (objectType == ObjectType.FUNCTIONS)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    break;
                case DbPlatformName.UDBZOS:
                    // OS/390 column names based on the object type
                    if (objectType == ObjectType.TABLES || objectType == ObjectType.VIEWS)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.PROCEDURES)
                    {
                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "PROCNAME";
                    }

                    if (objectType == ObjectType.FUNCTIONS)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    break;

                default:
                    break;
            }
        }

        // provide a part of the user cache in string format
        internal String getConnectionInfoString(String connName, bool bDeep)
        {
            // bDeep set to false returns just the DATACONN element and its attributes. Set to
            // true, it also returns the folders, filters and every cached object.
            String retStr = null;

            // This local shadows the connXPath field, so reading another connection does not
            // change the current selection.
            String connXPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
            XmlNode node = domInstance.SelectSingleNode(connXPath);
            if (node != null)
            {
                // Importing into the same document gives a detached copy, so reading OuterXml does
                // not touch the cache.
                XmlNode cloneNode = domInstance.ImportNode(node, bDeep);
                retStr = cloneNode.OuterXml;
            }
            return retStr;
        }

        internal void getConnectionInfo(String connName, out ModelConn modelConn)
        {
            // Unlike setConn, this only reads the connection and leaves the current-connection
            // fields as they were.
            String connXPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";

            modelConn = null;

            XmlNode node = domInstance.SelectSingleNode(connXPath);
            if (node != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(node);
            }
        }

        /// <summary>
        /// Finds the connection by modelConn.ConnName and rewrites its attributes from modelConn.
        /// Its folders and cached objects are kept. It returns the updated element without children
        /// as XML, or null when no connection has that name.
        /// </summary>
        internal String setConnectionInfo(ModelConn modelConn)
        {
            String retStr = null;

            String connXPath = commonXpath + "[@DBCONNNAME=\"" + modelConn.ConnName + "\"]";
            XmlNode node = domInstance.SelectSingleNode(connXPath);
            if (node != null)
            {
                // Clearing the attributes first means that only attributes written again by
                // setNodeFromModelConn remain.
                node.Attributes.RemoveAll();
                XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref node);

                XmlNode cloneNode = domInstance.ImportNode(node, false);
                retStr = cloneNode.OuterXml;
            }
            return retStr;
        }

        /// <summary>
        /// Same as setConnectionInfo, but the node is found by org_connName, so modelConn may carry
        /// a new name. Members that use connXPath keep addressing the old name until setConn is
        /// called with the new one.
        /// </summary>
        internal String modifyConnectionInfo(String org_connName, ModelConn modelConn)
        {
            String retStr = null;

            String conName = commonXpath + "[@DBCONNNAME=\"" + org_connName + "\"]";
            XmlNode node = domInstance.SelectSingleNode(conName);
            if (node != null)
            {
                node.Attributes.RemoveAll();
                XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref node);

                XmlNode cloneNode = domInstance.ImportNode(node, false);
                retStr = cloneNode.OuterXml;
            }
            return retStr;
        }

        // get a string with all the connections
        internal String getAllConnections()
        {
            // Turns the XML that XmlUtil.getXmlForTags returns for CACHE/DATACONN into a new
            // <CACHE> document. It returns null when that call returns null.
            String resultXml = XmlUtil.getXmlForTags(domInstance, commonXpath);
            if (resultXml == null)
                return null;

            XmlDocument resultDom = new XmlDocument();
            resultDom.LoadXml(resultXml);

            XmlDocument retDom = new XmlDocument();
            XmlElement rootNode = retDom.CreateElement(CacheElem.CACHE.ToString());
            retDom.AppendChild(rootNode);

            XmlNode cloneNode = null;
            if (resultDom != null)
            {
                foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                {
                    // The shallow import keeps each connection element with its attributes and
                    // drops its folders and objects. The result is small and leaves out cached
                    // object data.
                    cloneNode = retDom.ImportNode(node, false);
                    rootNode.AppendChild(cloneNode);
                }

                if (retDom != null)
                    resultXml = retDom.OuterXml;
            }
            return resultXml;
        }

        // get a list with all the model connections
        internal ArrayList getAllModelConns()
        {
            // Returns null only when the node list is null. Connections that do not convert to a
            // ModelConn are skipped, so the list can be shorter than the number of DATACONN nodes.
            XmlNodeList connNodeList = XmlUtil.getXmlNodesForTags(domInstance, commonXpath);
            ArrayList retList = null;

            if (connNodeList != null)
            {
                retList = new ArrayList();
                foreach (XmlNode node in connNodeList)
                {
                    ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(node);
                    if (modelConn != null)
                    {
                        retList.Add(modelConn);
                    }
                }
            }
            return retList;
        }


        internal String addConnection(ModelConn modelConn, Filter filter)
        {
            // The new connection is appended to the document before its attributes are set. Names
            // are not checked: if the name already exists, a second DATACONN is added, and lookups
            // by name select the first one in document order.
            XmlNode dataConnNode = createDataConnectionTemplate(filter);
            XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref dataConnNode);


            // The returned XML holds only the connection element and its attributes. The
            // connection is not selected; setConn does that.
            XmlNode cloneNode = domInstance.ImportNode(dataConnNode, false);
            return cloneNode.OuterXml;
        }

        internal void removeConnection(String connName)
        {
            // create the Xpath for the connection node
            String connXpath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";

            // A name that is not present removes nothing from the document, but the folder step
            // below still runs.
            XmlNode parentNode = domInstance.SelectSingleNode(connXpath);
            // at this point remove the connection node with its children from the tag DataConnections
            if (parentNode != null)
            {
                parentNode.ParentNode.RemoveChild(parentNode);
            }

            // delete the routine that would be there for each object
            // created for the server.
            if (routineSourceLocation != null && Directory.Exists(routineSourceLocation))
            {
                // The folder removed is routineSourceLocation, set by the last successful setConn
                // or setInstanceConn. To delete connName's routine files, that connection must be
                // the one selected.
                String[] files = System.IO.Directory.GetFiles(routineSourceLocation);
                foreach (String file in files)
                {
                    File.Delete(file);
                }
                // Only top-level files are deleted first, and the Directory.Delete overload with
                // no recursive flag refuses a folder that still has contents, so a subfolder here
                // makes it throw.
                Directory.Delete(routineSourceLocation);
            }
        }

        internal void renameConnection(String oldConnName, String newConnName)
        {
            // create the Xpath for the connection node
            String connXpath = commonXpath + "[@DBCONNNAME=\"" + oldConnName + "\"]";
            // Only the DBCONNNAME attribute changes. The routine folder, the BLOCKPATH paths and
            // connXPath still carry the old name.
            XmlNode connNode = domInstance.SelectSingleNode(connXpath);

            // at this point set the new name on the connection node
            if (connNode != null)
            {
                connNode.Attributes["DBCONNNAME"].Value = newConnName;
            }
        }

        /// <summary>
        /// ObjectType.ALL empties all four folders of the current connection and keeps each FILTER.
        /// Any other type removes the single object whose schema and name columns match.
        /// </summary>
        internal void removeObject(String owner, String uniqueName, ObjectType objectType, ModelConn modelConn)
        {
            // create the Xpath for the object node
            if (objectType == ObjectType.ALL)
            {
                String xPath = connXPath + "/" + CacheElem.TABLES;
                XmlNode parentNode = domInstance.SelectSingleNode(xPath);
                if (parentNode != null)
                {
                    // save the filter child in the parent filter node.
                    XmlNode childFilter = domInstance.SelectSingleNode(xPath + "/" + CacheElem.FILTER.ToString());
                    // The FILTER is copied before RemoveAll, which drops every child and attribute
                    // of the folder. The copy is then put back as the folder's only child.
                    XmlNode cloneNode = null;
                    if (childFilter != null)
                        cloneNode = domInstance.ImportNode(childFilter, true);
                    
                    // at this point remove the object node with its children from the tag TABLES
                    parentNode.RemoveAll();
                    if (cloneNode != null)
                        parentNode.AppendChild(cloneNode);
                }
                xPath = connXPath + "/" + CacheElem.VIEWS;
                parentNode = domInstance.SelectSingleNode(xPath);
                if (parentNode != null)
                {
                    // save the filter child in the parent filter node.
                    XmlNode childFilter = domInstance.SelectSingleNode(xPath + "/" + CacheElem.FILTER.ToString());
                    XmlNode cloneNode = null;
                    if (childFilter != null)
                        cloneNode = domInstance.ImportNode(childFilter, true);

                    // at this point remove the object node with its children from the tag VIEWS
                    parentNode.RemoveAll();
                    if (cloneNode != null)
                        parentNode.AppendChild(cloneNode);
                }
                xPath = connXPath + "/" + CacheElem.PROCEDURES;
                parentNode = domInstance.SelectSingleNode(xPath);
                if (parentNode != null)
                {
                    // save the filter child in the parent filter node.
                    XmlNode childFilter = domInstance.SelectSingleNode(xPath + "/" + CacheElem.FILTER.ToString());
                    XmlNode cloneNode = null;
                    if (childFilter != null)
                        cloneNode = domInstance.ImportNode(childFilter, true);

                    // at this point remove the object node with its children from the tag PROCEDURES
                    parentNode.RemoveAll();
                    if (cloneNode != null)
                        parentNode.AppendChild(cloneNode);
                }
                xPath = connXPath + "/" + CacheElem.FUNCTIONS;
                parentNode = domInstance.SelectSingleNode(xPath);
                if (parentNode != null)
                {
                    // save the filter child in the parent filter node.
                    XmlNode childFilter = domInstance.SelectSingleNode(xPath + "/" + CacheElem.FILTER.ToString());
                    XmlNode cloneNode = null;
                    if (childFilter != null)
                        cloneNode = domInstance.ImportNode(childFilter, true);

                    // at this point remove the object node with its children from the tag FUNCTIONS
                    parentNode.RemoveAll();
                    if (cloneNode != null)
                    {
                        parentNode.AppendChild(cloneNode);
                        return;
                    }
                }
            }
            else
            {
                // the OS/390 server has SPECIFIC as a numeric column.
                String schemaColName = null;
                // Both column names start as null and are filled by getObjectColumnForPlatform
                // once the platform is known.
                String objectNameOrIdColName = null;

                // if we have to get the platform tell from the server connection xml node
                if (modelConn.PlatformName == DbPlatformName.NONE)
                {
                    // get the node for the server connection
                    XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                    String platformNameStr = null;
                    if (connNode != null)
                    {
                        platformNameStr = XmlObjectUtil.getPlatformNameFromNode(connNode);
                    }

                    // Here an empty platform string is skipped as well as a null one, so the
                    // platform stays NONE.
                    if (platformNameStr != null && platformNameStr.Length != 0)
                    {
                        modelConn.PlatformName = getPlatformNameFromString(platformNameStr);
                    }
                }

                getObjectColumnForPlatform(objectType, modelConn.PlatformName, out schemaColName, out objectNameOrIdColName);

                // for OS/390 SPECIFIC is numeric
                String schemaStringQualifier = "\"";
                String objectStringQualifier = "\"";
                if (owner.IndexOf("\"") >= 0)
                    schemaStringQualifier = "'";
                if (uniqueName.IndexOf("\"") >= 0)
                    objectStringQualifier = "'";

                // This builds the same predicate as the lookups above. For a procedure ABC.P1 on
                // UDBOS390 it is [PROCSCHEMA="ABC" and PROCNAME="P1" ]; the space before the
                // bracket does not change the match.
                String xPath = connXPath + "/" + folderOf(objectType)
                    + "/" + objectType.ToString()
                    + "[" + schemaColName + "=" + schemaStringQualifier + owner + schemaStringQualifier
                    + " and " + objectNameOrIdColName + "=" + objectStringQualifier + uniqueName + objectStringQualifier
                    + " ]";

                // Only the first matching element is removed. Nothing happens when there is no
                // match.
                XmlNode objectNode = domInstance.SelectSingleNode(xPath);
                if (objectNode != null)
                    objectNode.ParentNode.RemoveChild(objectNode);
            }
        }

        /// <summary>
        /// Reads the FILTER of objectType's folder in the current connection.
        /// </summary>
        internal Filter getFilter(ObjectType objectType)
        {
            String xPath = connXPath
                + "/" + folderOf(objectType)
                + "/" + CacheElem.FILTER.ToString();

            XmlNode father = domInstance.SelectSingleNode(xPath);
            // When no FILTER node is found, for example because no connection is selected, a new
            // empty Filter is returned.
            Filter retFilter = new Filter();
            if (father != null)
                retFilter = XmlObjectUtil.setFilterFromNode(father);

            return retFilter;
        }

        internal void setFilter(ObjectType objectType, Filter filter)
        {
            String xPath = connXPath
                + "/" + folderOf(objectType)
                + "/" + CacheElem.FILTER.ToString();

            // Does nothing when the folder or its FILTER is missing.
            XmlNode father = domInstance.SelectSingleNode(xPath);
            if (father != null)
            {
                XmlNode newFilterNode = null;
                // A null filter gives an empty FILTER element.
                createFilterNode(filter, ref newFilterNode);

                // replace the old values
                father.ParentNode.ReplaceChild(newFilterNode, father);
            }
        }

        internal bool createCacheLocation(bool isRoutineSourceLocation)
        {
            // Returns false only when FileUtil.getAppDataLocation gives no path. Errors from
            // creating folders are not caught. The folders are created one level at a time, and
            // existing ones are left as they are.
            String newCacheLocation = FileUtil.getAppDataLocation();
            if (newCacheLocation == null || newCacheLocation.Length == 0)
                return false;

            // create the root directory "%yourdataprofilelocation%\Application Data"
            if (!Directory.Exists(newCacheLocation))
            {
                Directory.CreateDirectory(newCacheLocation);
            }

            // build the cachefile location
            newCacheLocation += @"\IBM";
            // create the first subdir "%yourdataprofilelocation%\Application Data\IBM"
            if (!Directory.Exists(newCacheLocation))
            {
                Directory.CreateDirectory(newCacheLocation);
            }

            newCacheLocation += @"\vsnet";
            // create the sub dir "%yourdataprofilelocation%\Application Data\IBM\vsnet"
            if (!Directory.Exists(newCacheLocation))
            {
                Directory.CreateDirectory(newCacheLocation);
            }

            // GET_ROUTINE_SOURCE writes into routineSourceLocation, which comes from the cache
            // file's folder. This path from the app-data location has to name that same folder.
            if (isRoutineSourceLocation)
            {
                // build the server_files directory location
                newCacheLocation += @"\server_files";

                if (!Directory.Exists(newCacheLocation))
                {
                    Directory.CreateDirectory(newCacheLocation);
                }

                // Uses the connName field, so a connection must be selected. With connName null
                // the path ends in a backslash and names server_files itself, which already
                // exists.
                newCacheLocation = newCacheLocation + @"\" + connName;
                if (!Directory.Exists(newCacheLocation))
                {
                    Directory.CreateDirectory(newCacheLocation);
                }
            }
            return true;
        }

        internal String buildXPathForConn(String connName)
        {
            String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
            return xPath;
        }

        internal void setPlatformInfo(String xPath, DbPlatformName platformName, DbPlatformVersion platformVersion)
        {
            // Writes the enum names of platformName and platformVersion onto the connection node,
            // and does nothing when the path matches no node.
            XmlNode conNode = domInstance.SelectSingleNode(xPath);
            if (conNode != null)
            {
                XmlObjectUtil.setPlatformInfoNode(domInstance,
                                platformName.ToString(),
                                platformVersion.ToString(),
                                ref conNode);
            }
        }

        /// evaluate the returned DataSet and process them in the user cache
        internal ModelResultEventArgs ProcessResult(TaskDbAccess task, System.Data.DataSet result)
        {
            // Merges one task's result DataSet into the current connection and returns the changed
            // XML, or a routine file path, wrapped in ModelResultEventArgs. It returns null when
            // nothing was changed. A connection must be selected with setConn first, since every
            // path starts from connXPath.
            traceMethodProcessResults.enter
            (
                "ProcessResult",
                CTrace.traceComponents.traceDBM,
                1,
                "CacheUtil.cs",
                10
            );

            traceMethodProcessResults.xml
            (
                12,
                result.GetXml()
            );

            XmlDocument resultDom = new XmlDocument();
            // DataSet.GetXml gives a NewDataSet root with one child element per row, named after
            // its table. The cases below copy those row elements into the cache.
            resultDom.LoadXml(result.GetXml());

            string resName = null;
            ObjectType objectType = ObjectType.NONE;
            String owner = null;
            String uniquename = null;
            String retStr = null;
            ModelResultEventArgs retResult = null;

            // The task's platform is used, not the one stored on the connection, and it is also
            // written onto the connection node so later lookups can read it.
            DbPlatformName dbPlatformName = task.PlatformName;
            setPlatformInfo(connXPath, task.PlatformName, task.PlatformVersion);

            XmlNode parentNode = null;
            String schemaId = "\"";
            String objectId = "\"";
            // Every case except GET_SERVEROBJECTS finds one object by its schema and name columns,
            // quoting each value as getServerObjectDetails does.
            switch ((TaskType)task.Type)
            {
                case TaskType.GET_SERVEROBJECTS:
                    objectType = ((TaskGetServerObjects)task).ObjectType;
                    // GET_SERVEROBJECTS replaces the whole folder. For 3 returned rows the folder
                    // ends up as FILTER followed by 3 object elements.
                    resName = connXPath + "/" + folderOf(objectType);

                    // get the filter node
                    XmlNode filterNode = domInstance.SelectSingleNode(resName + @"/FILTER");
                    // A detached copy of the FILTER survives the RemoveAll below and is appended
                    // again as the first child.
                    XmlNode cloneFilterNode = null;
                    if (filterNode != null)
                    {
                        cloneFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    parentNode = domInstance.SelectSingleNode(resName);

                    //  if the object type is routines delete the appropriate source file for each routine node.
                    if (objectType == ObjectType.PROCEDURES || objectType == ObjectType.FUNCTIONS)
                    {
                        // A routine's BLOCKPATH is the only record of its source file, so each
                        // file is deleted before its element is dropped.
                        for (XmlNode n = parentNode.FirstChild; n != null; n = n.NextSibling)
                        {
                            if (String.Compare(n.Name, CacheElem.FILTER.ToString()) != 0)
                            {
                                // get the routine source attribute
                                XmlAttribute att = n.Attributes[CacheElem.BLOCKPATH.ToString()];
                                if (att != null)
                                {
                                    String fileName;
                                    fileName = ((XmlNode)n.Attributes[CacheElem.BLOCKPATH.ToString()]).Value;
                                    if (fileName != null && fileName.Length != 0 && File.Exists(fileName))
                                    {
                                        File.Delete(fileName);
                                    }
                                }
                            }
                        }
                    }

                    // The folder must exist under the current connection; this clears its children
                    // and attributes.
                    parentNode.RemoveAll();

                    // add the filter node back
                    parentNode.AppendChild(cloneFilterNode);
                    // The folder must have had a FILTER, because the copy appended just above is
                    // expected to be non-null.
                    foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                    {
                        XmlNode cloneNode = domInstance.ImportNode(node, true);
                        parentNode.AppendChild(cloneNode);
                    }
                    // The whole refreshed folder is returned, the same shape getServerObjects
                    // gives.
                    retStr = parentNode.OuterXml;
                    break;

                case TaskType.REFRESH_SERVEROBJECT:
                    // REFRESH_SERVEROBJECT replaces one cached object with the first row of the
                    // result. Any further rows are ignored. When the object is not cached, nothing
                    // changes and the method returns null.
                    objectType = ((TaskRefreshServerObject)task).ObjectType;
                    owner = ((TaskRefreshServerObject)task).Owner;
                    uniquename = ((TaskRefreshServerObject)task).UniqueName;

                    String schemaColName;
                    String objectNameOrIdColName;

                    getObjectColumnForPlatform(objectType, dbPlatformName, out schemaColName, out objectNameOrIdColName);

                    // for OS/390 SPECIFIC is numeric
                    schemaId = "\"";
                    objectId = "\"";
                    if (owner.IndexOf("\"") >= 0)
                        schemaId = "'";
                    if (uniquename.IndexOf("\"") >= 0)
                        objectId = "'";

                    resName = connXPath + "/" + folderOf(objectType)
                        + "/" + objectType.ToString()
                        + "[" + schemaColName + "=" + schemaId + owner + schemaId
                        + " and " + objectNameOrIdColName + "=" + objectId + uniquename + objectId + "]";

                    parentNode = domInstance.SelectSingleNode(resName);
                    if (parentNode != null)
                    {
                        parentNode.RemoveAll();

                        // retrieve the single node that represents objects in the result dataset
                        // which is the child of the document root node
                        XmlNode serverObject = resultDom.DocumentElement.ChildNodes.Item(0);

                        // copy the child node to the parent model node
                        XmlNode cloneNode = domInstance.ImportNode(serverObject, true);
                        // The element is replaced by a copy of the row. Its COLUMNS and BLOCKPATH
                        // are gone, so details and source have to be fetched again.
                        parentNode.ParentNode.ReplaceChild(cloneNode, parentNode);
                        retStr = cloneNode.OuterXml;
                    }
                    break;
                case TaskType.GET_SERVEROBJECTSDETAILS:

                    // GET_SERVEROBJECTSDETAILS handles detail rows for many objects at once. Each
                    // row names its own object in the schema and name columns.
                    traceMethodProcessResults.text
                    (
                        14,
                        "GET_SERVEROBJECTSDETAILS"
                    );

                    // get the type of the object we are processing.
                    objectType = ((TaskGetServerObjectsDetails)task).ObjectType;

                    // get column names for schema name and object id for this platform
                    getObjectColumnForPlatform(objectType, dbPlatformName, out schemaColName, out objectNameOrIdColName);

                    // loop to get all the elements retrieved from the server (one at the time)
                    foreach (XmlNode result1 in resultDom.DocumentElement.ChildNodes)
                    {
                        // loop to access the schemaname and id columns (one set of elements at the time)
                        foreach (XmlNode resName1 in result1)
                        {
                            // get schemaname "owner" for this platform ...
                            if (resName1.Name.Equals(schemaColName))
                            {
                                // The owner and uniquename values carry over from the previous row
                                // when a row lacks those columns.
                                owner = resName1.InnerText;
                            }

                            // get object id or name
                            if (resName1.Name.Equals(objectNameOrIdColName))
                            {
                                uniquename = resName1.InnerText;
                            }
                        }
                        traceMethodProcessResults.text
                        (
                            15,
                            owner + ":" + uniquename
                        );

                        // The quotes are chosen again for each row, since each row can name a
                        // different object.
                        schemaId = "\"";
                        objectId = "\"";
                        if (owner.IndexOf("\"") >= 0)
                            schemaId = "'";
                        if (uniquename.IndexOf("\"") >= 0)
                            objectId = "'";

                        resName = connXPath + "/" + folderOf(objectType)
                            + "/" + objectType.ToString()
                            + "[" + schemaColName + "=" + schemaId + owner + schemaId
                            + " and " + objectNameOrIdColName + "=" + objectId + uniquename + objectId + "]";

                        // Rows whose object is not in the cache are skipped.
                        parentNode = domInstance.SelectSingleNode(resName);
                        if (parentNode != null)
                        {

                            traceMethodProcessResults.xml
                            (
                                16,
                                parentNode.InnerXml
                            );

                            XmlNode columnNode = null;
                            resName += "/" + CacheElem.COLUMNS.ToString();

                            // select the parent node for the object we are going to add details to
                            columnNode = domInstance.SelectSingleNode(resName);
                            // COLUMNS is created the first time a row arrives for an object.
                            // Existing rows are kept, so each call adds rows rather than replacing
                            // them.
                            if (columnNode == null)
                            {
                                // create a node to hold the detail rows retrieved
                                XmlElement e = domInstance.CreateElement(CacheElem.COLUMNS.ToString());
                                parentNode.AppendChild(e);
                                columnNode = e;
                            }
                            XmlNode cloneNode = domInstance.ImportNode(result1, true);
                            columnNode.AppendChild(cloneNode);

                            traceMethodProcessResults.xml
                            (
                                18,
                                parentNode.OuterXml
                            );
                        }
                    }

                    // parentNode comes from the last row's lookup, so the returned folder XML
                    // depends on that row alone. It is null when the last row's object was not
                    // cached.
                    if (parentNode != null)
                    {
                        retStr = parentNode.ParentNode.OuterXml;

                        if (retStr != null && retStr.Length != 0)
                        {
                            traceMethodProcessResults.xml
                            (
                                20,
                                retStr
                            );
                        }
                    }

                    // The result covers many objects, so an empty owner and name, not the last
                    // row's, are passed to ModelResultEventArgs.
                    owner = "";
                    uniquename = "";
                    break;

                case TaskType.GET_SERVEROBJECTDETAILS:
                    // GET_SERVEROBJECTDETAILS holds the detail rows of one object and replaces
                    // that object's earlier details.
                    objectType = ((TaskGetServerObjectDetails)task).ObjectType;
                    owner = ((TaskGetServerObjectDetails)task).Owner;
                    uniquename = ((TaskGetServerObjectDetails)task).UniqueName;

                    getObjectColumnForPlatform(objectType, dbPlatformName, out schemaColName, out objectNameOrIdColName);
                    schemaId = "\"";
                    objectId = "\"";
                    if (owner.IndexOf("\"") >= 0)
                        schemaId = "'";
                    if (uniquename.IndexOf("\"") >= 0)
                        objectId = "'";

                    resName = connXPath + "/" + folderOf(objectType)
                        + "/" + objectType.ToString()
                        + "[" + schemaColName + "=" + schemaId + owner + schemaId
                        + " and " + objectNameOrIdColName + "=" + objectId + uniquename + objectId + "]";

                    parentNode = domInstance.SelectSingleNode(resName);
                    if (parentNode != null)
                    {
                        resName += "/" + CacheElem.COLUMNS.ToString();

                        // Earlier rows are removed from any existing COLUMNS before a new COLUMNS
                        // receives the new rows.
                        XmlNode xn = domInstance.SelectSingleNode(resName);
                        if (xn != null)
                        {
                            xn.RemoveAll();
                        }

                        // create a node to hold the detail rows retrieved
                        XmlElement columnNode = domInstance.CreateElement(CacheElem.COLUMNS.ToString());
                        parentNode.AppendChild(columnNode);

                        foreach (XmlNode n in resultDom.DocumentElement.ChildNodes)
                        {
                            XmlNode cloneNode = domInstance.ImportNode(n, true);
                            columnNode.AppendChild(cloneNode);
                        }

                        // Returns the object element with its details, or null when the object is
                        // not cached.
                        retStr = parentNode.OuterXml;
                    }
                    break;
                case TaskType.GET_ROUTINE_SOURCE:
                    // GET_ROUTINE_SOURCE writes the routine body to a file and records its path in
                    // the object's BLOCKPATH attribute.
                    objectType = ((TaskGetRoutineSource)task).ObjectType;
                    owner = ((TaskGetRoutineSource)task).Owner;
                    uniquename = ((TaskGetRoutineSource)task).UniqueName;

                    getObjectColumnForPlatform(objectType, dbPlatformName, out schemaColName, out objectNameOrIdColName);

                    schemaId = "\"";
                    objectId = "\"";
                    if (owner.IndexOf("\"") >= 0)
                        schemaId = "'";
                    if (uniquename.IndexOf("\"") >= 0)
                        objectId = "'";

                    resName = connXPath + "/" + folderOf(objectType)
                        + "/" + objectType.ToString()
                        + "[" + schemaColName + "=" + schemaId + owner + schemaId
                        + " and " + objectNameOrIdColName + "=" + objectId + uniquename + objectId + "]";

                    // select the parent node for the routine
                    XmlNode parentRoutineNode = domInstance.SelectSingleNode(resName);

                    if (parentRoutineNode != null)
                    {
                        // add attribute for file location and name
                        XmlAttribute blockPathAtt = parentRoutineNode.Attributes[CacheElem.BLOCKPATH.ToString()];
                        // The attribute is created empty when missing. It gets its value once the
                        // file exists.
                        if (blockPathAtt == null)
                        {
                            blockPathAtt = domInstance.CreateAttribute(CacheElem.BLOCKPATH.ToString());
                            parentRoutineNode.Attributes.Append(blockPathAtt);
                        }

                        // Ensures server_files\<connName> exists before the file is created there.
                        if (!createCacheLocation(true))
                            return null;

                        // Only procedures and functions get an extension. For other types the file
                        // name ends with a bare dot.
                        String fileExt = "";
                        // distinguish routines type file extension
                        switch (objectType)
                        {
                            case ObjectType.PROCEDURES:
                                fileExt = CacheElem.P_EXT.ToString();
                                break;
                            case ObjectType.FUNCTIONS:
                                fileExt = CacheElem.F_EXT.ToString();
                                break;
                        }

                        // routine source location is ...\IBM\vsnet\server_files\<connection name>
                        FileStream routineSource = File.Create(routineSourceLocation
                                                               + @"\" + owner + "." + uniquename + "." + fileExt);
                        // FileStream.Name gives the full path, which getRoutineSource later
                        // returns.
                        blockPathAtt.Value = routineSource.Name;

                        // StreamWriter writes UTF-8 here, because no encoding is given.
                        StreamWriter tw = new StreamWriter(routineSource);

                        XmlDocument doc = new XmlDocument();
                        if (result != null)
                        {
                            doc.LoadXml(result.GetXml());

                            parentNode = doc.SelectSingleNode(resName);
                            // on OS/390 the body of the routine is in CREATESTMT
                            if (dbPlatformName == DbPlatformName.UDBOS390)
                            {
                                // The routine body is read from CREATESTMT on UDBOS390 and from
                                // TEXT on every other platform, in the first row of the result.
                                resName = "/NewDataSet/" + objectType.ToString() + "/CREATESTMT";
                            }
                            else
                            {
                                resName = "/NewDataSet/" + objectType.ToString() + "/TEXT";
                            }
                            // When the body column is missing, the file stays empty and BLOCKPATH
                            // still points to it, but retStr stays null and the method returns
                            // null.
                            parentNode = doc.SelectSingleNode(resName);
                            if (parentNode != null)
                            {
                                retStr = parentNode.InnerText;
                                tw.Write(retStr);

                                // if everything was done correctly return the
                                // value of the source code file
                                retStr = routineSource.Name;
                            }
                        }
                        // Closing the writer flushes the text and closes the stream under it. The
                        // file can then be read again through BLOCKPATH.
                        tw.Close();
                        routineSource.Close();
                    }
                    break;
            }

            // retStr is null for unknown task types and objects that are not cached. The caller
            // then gets null instead of an event argument.
            if (retStr != null)
            {
                // if connection name is missing it will be provided by the model connection(s)
                // this is an optimization that would avoid searching the cache to have the conn name,
                // also server location and port number
                retResult = new ModelResultEventArgs(retStr, owner, uniquename, objectType, connName, dbPlatformName);
            }

            traceMethodProcessResults.exit(24, 0);
            return retResult;
        }

        internal bool saveToFileSystem()
        {
            // Returns true only when passwords were found and encrypted. A save with no passwords
            // returns false, even if the cache file was written.
            bool retVal = false;
            // The cache folder must exist before Save. A false result skips the cache file but
            // still saves the user settings.
            if (createCacheLocation(false))
            {
                if (cacheLocation != null && cacheLocation.Length != 0
                    && (domInstance != null) && (domInstance.OuterXml != null)
                    && (domInstance.OuterXml.Length != 0)
                    )
                {
                    String attributes;
                    // Passwords are taken out of domInstance before it is written. The cache file
                    // on disk then holds none, and InitializeDom merges them back from
                    // passwords.txt.
                    XmlObjectUtil.removePasswords(ref domInstance, out attributes);
                    domInstance.Save(cacheLocation);

                    // passwords.txt is rewritten only when removePasswords returned passwords.
                    if (attributes != null && attributes.Length != 0)
                    {

                        String passwordsFile = FileUtil.getDefaultCacheLocation(false) + @"\passwords.txt";
                        retVal = EncryptionUtil.FileEncrypt(passwordsFile, attributes);
                    }
                }
            }
            // User settings are saved to userOptions.xml in the default cache folder whether or
            // not the cache file was written. InitializeDom loads them from there.
            if (UserSettingsUtil.UserSettingsAsDom != null)
            {
                String usrCacheLocation = FileUtil.getDefaultCacheLocation(false) + @"\userOptions.xml";
                UserSettingsUtil.UserSettingsAsDom.Save(usrCacheLocation);
            }
            return retVal;
        }
    }
}
