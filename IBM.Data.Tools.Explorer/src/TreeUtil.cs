/*
 * Builds and queries the explorer tree. The tree has a root node whose children are connection
 * nodes; each connection holds one folder node per object type, and each folder holds object nodes
 * that in turn hold column or parameter detail nodes. XML rows for a folder or an object are
 * parsed field by field into new child nodes, and addNode inserts them on the TreeView's UI
 * thread. Nodes are found again by connection text, object type, owner and a platform-dependent
 * unique name, which is the same name the XML parsing stores on each object node. All tree work
 * goes through the static explorerCtl, which must be assigned before any method that touches the
 * tree runs.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;


using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Explorer
{
    [System.Runtime.InteropServices.GuidAttribute("904ADBE3-9631-4ab4-8F9A-80E9BC472A68")]
    public partial class TreeUtil
    {
        /// <summary>
        /// Shared by every method that reads or changes the tree. Until ExplorerCtl is assigned,
        /// those methods throw a NullReferenceException when they reach it.
        /// </summary>
        private static ExplorerControl explorerCtl;

        public static ExplorerControl ExplorerCtl
        {
            get { return TreeUtil.explorerCtl; }
            set { TreeUtil.explorerCtl = value; }
        }

        /// <summary>
        /// Clears the node's bRefreshInProgress flag. resetRefreshFlag calls it through
        /// Control.Invoke so that the change happens on the thread that owns the tree.
        /// </summary>
        public static void RefreshInProgressImpl(ObjectTreeNode node)
        {
            node.bRefreshInProgress = false;
        }

        public delegate void RefreshInProgressDelegate(ObjectTreeNode node);

        /// <summary>
        /// Finds the type folder under the named connection and clears its refresh flag. Passing a
        /// null owner and unique name makes FindNodeToAddResult stop at the folder itself instead
        /// of searching its children. If no folder matches, nothing happens. Any exception,
        /// including one from Invoke, is shown in a message box instead of being thrown.
        /// </summary>
        public static void resetRefreshFlag(ObjectType objectType, string connName)
        {
            ExpTreeNode objectFolderNode = null;
            try
            {
                RefreshInProgressDelegate RefreshInProgressMethod = new RefreshInProgressDelegate(RefreshInProgressImpl);
                FindNodeToAddResult(connName, objectType, null, null, ref objectFolderNode);
                if (objectFolderNode != null)
                {
                    // Invoke on the UI thread
                    explorerCtl.TreeView.Invoke(RefreshInProgressMethod, new object[] { objectFolderNode });
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Replaces the children of a type folder with one object node per XML row and returns the
        /// new nodes. The fields read depend on the folder's objectType: tables and views read only
        /// schema and name, while routines also read specific name, language, fencing and parameter
        /// data. A node goes into the returned list even when its empty name keeps addNode from
        /// adding it to the tree.
        /// </summary>
        public static ArrayList addObjectNodes(ref ObjectTreeNode clickedNode, String xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while the document
            // loads.
            doc.XmlResolver = null;
            // Malformed XML throws here, before the existing children are touched, and the
            // exception reaches the caller.
            doc.LoadXml(xml);
            ArrayList objList = new ArrayList();

            if (doc != null)
            {
                // deleteChildNodes gets the folder's current children before any new node is
                // added, so it runs even when the XML has no rows.
                deleteChildNodes(clickedNode.Nodes);
                foreach (XmlNode newNode in doc.DocumentElement.ChildNodes)
                {
                    // A row with no child nodes is skipped and produces neither a tree node nor a
                    // list entry.
                    if (newNode.ChildNodes.Count != 0)
                    {
                        String ownerName = "";
                        String objectName = "";
                        String specName = "";
                        String language = "";
                        String resultSet = "";
                        String packageName = "";
                        String fenced = "";
                        String type = "";
                        String description = "";
                        String paraStyle = "";
                        String paraCnt = "";
                        // Fields are matched by element name against the catalog column names the
                        // cache holds. A field that is absent stays "", and a repeated one keeps its last value.
                        foreach (XmlNode n in newNode)
                        {
                            // clickedNode.objectType does not change inside the loop, so every
                            // field of a row is read under one rule set. Object types other than
                            // the four listed pick up only TYPE and REMARKS below.
                            switch (clickedNode.objectType)
                            {
                                case ObjectType.TABLE:
                                case ObjectType.VIEW:

                                    if (string.Equals(n.Name, "TABSCHEMA"))
                                        ownerName = n.InnerText;

                                    if (string.Equals(n.Name, "TABNAME"))
                                        objectName = n.InnerText;
                                    break;

                                case ObjectType.STOREDPROCEDURE:
                                    if (string.Equals(n.Name, "PROCNAME"))
                                        objectName = n.InnerText;

                                    if (string.Equals(n.Name, "PROCSCHEMA"))
                                        ownerName = n.InnerText;

                                    if (string.Equals(n.Name, "SPECIFICNAME"))
                                        specName = n.InnerText;

                                    if (string.Equals(n.Name, CacheElem.LANGUAGE.ToString()))
                                        language = n.InnerText;

                                    if (string.Equals(n.Name, "RESULT_SETS"))
                                        resultSet = n.InnerText;

                                    if (string.Equals(n.Name, "PACKAGENAME"))
                                        packageName = n.InnerText;

                                    if (string.Equals(n.Name, CacheElem.FENCED.ToString()))
                                        fenced = n.InnerText;

                                    if (string.Equals(n.Name, "PARM_STYLE"))
                                        paraStyle = n.InnerText;

                                    if (string.Equals(n.Name, "PARM_COUNT"))
                                        paraCnt = n.InnerText;

                                    break;

                                case ObjectType.FUNCTION:
                                    if (string.Equals(n.Name, "FUNCSCHEMA"))
                                        ownerName = n.InnerText;

                                    if (string.Equals(n.Name, CacheElem.FUNCNAME.ToString()))
                                        objectName = n.InnerText;

                                    if (string.Equals(n.Name, "SPECIFICNAME"))
                                        specName = n.InnerText;

                                    if (string.Equals(n.Name, CacheElem.LANGUAGE.ToString()))
                                        language = n.InnerText;

                                    if (string.Equals(n.Name, CacheElem.FENCED.ToString()))
                                        fenced = n.InnerText;

                                    if (string.Equals(n.Name, "PARM_STYLE"))
                                        paraStyle = n.InnerText;

                                    if (string.Equals(n.Name, "PARM_COUNT"))
                                        paraCnt = n.InnerText;

                                    break;

                            }
                            // TYPE and REMARKS are read for every object type, outside the type
                            // switch.
                            if (string.Equals(n.Name, CacheElem.TYPE.ToString()))
                                type = n.InnerText;

                            if (string.Equals(n.Name, "REMARKS"))
                                description = n.InnerText;

                        }
                        // The platform here is always DB2, so a table or view is keyed by its name
                        // and a routine by its specific name. For example, TABSCHEMA SALES and
                        // TABNAME ORDERS give a node titled ORDERS with owner SALES and unique
                        // name ORDERS. FindNodeToAddResult later matches on this owner and unique
                        // name.
                        String uniqueName = getUniqueNameForPlatform(clickedNode.objectType, DbPlatformName.DB2, objectName, ownerName, specName);
                        ObjectTreeNode subNode = new ObjectTreeNode(objectName, clickedNode.objectType, ownerName);
                        objList.Add(subNode);
                        subNode.uniqueName = uniqueName;
                        subNode.Type = type;
                        subNode.Comment = description;
                        switch (clickedNode.objectType)
                        {
                            case (ObjectType.FUNCTION):
                            case (ObjectType.STOREDPROCEDURE):
                                subNode.Language = language;
                                subNode.SpecificName = specName;
                                subNode.PackageName = packageName;
                                subNode.ResultSets = resultSet;
                                subNode.Fenced = fenced;
                                subNode.ParameterStyle = paraStyle;
                                subNode.ParameterCount = paraCnt;
                                break;
                        }
                        // Inserted through addNode so that the tree is changed on its UI thread.
                        TreeUtil.addNode(subNode, clickedNode.Nodes);


                    }
                }
                // The raw XML is kept on the folder only after all rows have been added.
                clickedNode.xml = xml;
            }

            return objList;
        }

        /// <summary>
        /// Selects the first connection node whose database and user both match the model
        /// connection, ignoring case. A null model connection, or no match, leaves the selection
        /// unchanged. Every child of the root is cast to ConnTreeNode, so any other node type there
        /// makes the cast throw.
        /// </summary>
        public static void selectConnection(ModelConn modelConn)
        {
            if (modelConn != null)
            {
                ConnTreeNode connNode;
                foreach (TreeNode node in explorerCtl.TreeView.Nodes[0].Nodes)
                {
                    connNode = (ConnTreeNode)node;
                    if (string.Compare(connNode.Database, modelConn.DatabaseAliasName, true) == 0 &&
                        string.Compare(connNode.User, modelConn.UserName, true) == 0)
                    {
                        explorerCtl.TreeView.SelectedNode = node;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Creates a folder node for a table, view, stored procedure or function, with its
        /// localized title and filter, under the connection node whose text equals connName, and
        /// returns it. The folder is added directly to the connection's Nodes, not through addNode.
        /// Null is returned when the tree is empty, when no connection matches, or when the type is
        /// none of the four. If several connections share the name, each gets a folder and the last
        /// one is returned.
        /// </summary>
        public static ExpTreeNode addObjectsFolder(string connName, ObjectType objectType, Filter filter)
        {
            ObjectTreeNode objectFolderNode = null;
            // Guards the Nodes[0] indexing: the root must exist and must have at least one
            // connection.
            if (explorerCtl.TreeView.Nodes.Count != 0 && explorerCtl.TreeView.Nodes[0].Nodes.Count != 0)
            {
                ExpTreeNode treeNode;
                foreach (TreeNode con in explorerCtl.TreeView.Nodes[0].Nodes)
                {
                    treeNode = (ExpTreeNode)con;
                    if (string.Equals(treeNode.Text, connName))
                    {
                        ObjectType pObjType = objectType;
                        switch (pObjType)
                        {
                            case ObjectType.TABLE:
                                objectFolderNode = new ObjectTreeNode(CNLS.loadString("TABLES"), ObjectType.TABLE, filter);
                                treeNode.Nodes.Add(objectFolderNode);
                                break;
                            case ObjectType.VIEW:
                                objectFolderNode = new ObjectTreeNode(CNLS.loadString("VIEWS"), ObjectType.VIEW, filter);
                                treeNode.Nodes.Add(objectFolderNode);
                                break;
                            case ObjectType.STOREDPROCEDURE:
                                objectFolderNode = new ObjectTreeNode(CNLS.loadString("SPS"), ObjectType.STOREDPROCEDURE, filter);
                                treeNode.Nodes.Add(objectFolderNode);
                                break;
                            case ObjectType.FUNCTION:
                                objectFolderNode = new ObjectTreeNode(CNLS.loadString("FUNCTIONS"), ObjectType.FUNCTION, filter);
                                treeNode.Nodes.Add(objectFolderNode);
                                break;
                        }

                    }
                }

            }
            return objectFolderNode;
        }

        /// <summary>
        /// Wraps the model connection and its XML in a connection node and appends it under the
        /// root node. The root must already exist, or Nodes[0] throws.
        /// </summary>
        public static ConnTreeNode addConnection(ModelConn conn, string xml)
        {
            ConnTreeNode connNode = new ConnTreeNode(ObjectType.CONN, conn, xml);
            explorerCtl.TreeView.Nodes[0].Nodes.Add(connNode);
            return connNode;
        }

        /// <summary>
        /// Matches TreeNodeCollection.Add(TreeNode), which returns the index of the added node, so
        /// that this method can be passed through Control.Invoke.
        /// </summary>
        private delegate int AddNodeDelegate(TreeNode treeNode);
        /// <summary>
        /// Adds a node to the given collection on the TreeView's UI thread and waits until it is
        /// done, because Invoke is synchronous. Nodes whose text is null or empty are skipped
        /// without notice, which is why unnamed routine details are given a single space.
        /// </summary>
        public static void addNode(System.Windows.Forms.TreeNode newNode, System.Windows.Forms.TreeNodeCollection treeNodeCollection)
        {
            if (newNode.Text != null && newNode.Text.Length != 0)
            {
                AddNodeDelegate d = new AddNodeDelegate(treeNodeCollection.Add);
                explorerCtl.TreeView.Invoke(d, new object[] { newNode });
            }
        }
        /// <summary>
        /// Replaces an object node's children with one detail node per row found under COLUMNS
        /// elements. The clicked node's parent folder decides which fields are read and whether a
        /// TableDetTreeNode or a RoutineDetTreeNode is built, so the clicked node must sit under an
        /// ExpTreeNode folder.
        /// </summary>
        public static void addObjectDetailsNodes(ref ObjectTreeNode clickedNode, String xml)
        {
            // Null or empty XML returns at once and leaves the existing children and the stored
            // XML unchanged.
            if (xml == null || xml.Length == 0)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            if (doc != null)
            {
                deleteChildNodes(clickedNode.Nodes);
                for (XmlNode node = doc.DocumentElement.FirstChild; node != null; node = node.NextSibling)
                {
                    // Only COLUMNS elements are read. Each of their children is one detail
                    // row whose fields are its own children.
                    if (string.Equals(node.Name, CacheElem.COLUMNS.ToString()))
                    {
                        String objectName = "";
                        String typeName = "";
                        String paramDirection = "";
                        String primaryKey = "";
                        String allowNulls = "";
                        String typeSchema = "";
                        String identity = "";
                        String length = "";
                        String scale = "";
                        for (XmlNode rowNode = node.FirstChild; rowNode != null; rowNode = rowNode.NextSibling)
                        {
                            ObjectDetTreeNode objDetNode = null;
                            for (XmlNode fieldNode = rowNode.FirstChild; fieldNode != null; fieldNode = fieldNode.NextSibling)
                            {
                                // The parent folder's type picks the name fields: COLNAME and
                                // NULLS for tables and views, PARMNAME with PARM_MODE for stored
                                // procedures, and PARMNAME with ROWTYPE for functions.
                                switch (((ExpTreeNode)clickedNode.Parent).objectType)
                                {
                                    case ObjectType.TABLE:
                                    case ObjectType.VIEW:

                                        if (string.Equals(fieldNode.Name, "COLNAME"))
                                            objectName = fieldNode.InnerText;
                                        if (string.Equals(fieldNode.Name, "NULLS"))
                                            allowNulls = fieldNode.InnerText;

                                        break;

                                    case ObjectType.STOREDPROCEDURE:
                                        if (string.Equals(fieldNode.Name, "PARMNAME"))
                                            objectName = fieldNode.InnerText;

                                        if (fieldNode.Name.Equals("PARM_MODE"))
                                            paramDirection = fieldNode.InnerText;
                                        break;
                                    case ObjectType.FUNCTION:
                                        if (string.Equals(fieldNode.Name, "PARMNAME"))
                                            objectName = fieldNode.InnerText;

                                        // a function's result (ROWTYPE other than P) is its return value
                                        if (fieldNode.Name.Equals("ROWTYPE"))
                                            paramDirection = fieldNode.InnerText == "P" ? "IN" : "OUT(WIS)";
                                        break;
                                }
                                // These fields are read for every object type. A routine node does
                                // not receive primary key or identity values even when the row has
                                // them.
                                if (string.Equals(fieldNode.Name, CacheElem.LENGTH.ToString()))
                                    length = fieldNode.InnerText;
                                if (string.Equals(fieldNode.Name, CacheElem.SCALE.ToString()))
                                    scale = fieldNode.InnerText;

                                if (string.Equals(fieldNode.Name, CacheElem.TYPENAME.ToString()))
                                    typeName = fieldNode.InnerText;

                                if (string.Equals(fieldNode.Name, "KEYSEQ"))
                                    primaryKey = fieldNode.InnerText;

                                if (string.Equals(fieldNode.Name, "UDSCHEMA"))
                                    typeSchema = fieldNode.InnerText;

                                if (string.Equals(fieldNode.Name, "IDENTITY"))
                                    identity = fieldNode.InnerText;
                            }
                            // Both detail node types receive the whole XML document, not just this
                            // row.
                            switch (((ExpTreeNode)clickedNode.Parent).objectType)
                            {
                                case ObjectType.TABLE:
                                case ObjectType.VIEW:
                                    objDetNode = new TableDetTreeNode(objectName, ObjectType.DatabaseRoot, typeName, typeSchema, length, scale, primaryKey, identity, allowNulls, xml);
                                    break;
                                case ObjectType.STOREDPROCEDURE:
                                case ObjectType.FUNCTION:
                                    // An unnamed parameter becomes a single space so that addNode,
                                    // which skips empty text, still adds it.
                                    if (objectName == null || objectName.Length == 0)
                                    {
                                        objectName = " ";
                                    }
                                    objDetNode = new RoutineDetTreeNode(objectName, ObjectType.DatabaseRoot, typeName, typeSchema, length, scale, paramDirection, xml);
                                    break;
                            }

                            //Add detail node
                            TreeUtil.addNode(objDetNode, clickedNode.Nodes);

                            // These values are cleared after each row, so a missing field in the
                            // next row reads as empty instead of repeating the previous row's
                            // value.
                            objectName = "";
                            typeName = "";
                            primaryKey = "";
                            allowNulls = "";
                            identity = "";
                            length = "";
                            paramDirection = "";
                            typeSchema = "";
                        }
                    }
                }
                // Stored after the detail nodes are added, even when the XML had no COLUMNS
                // element.
                clickedNode.xml = xml;
            }
        }

        /// <summary>
        /// Searches the connections whose text equals connName for the folder of the given object
        /// type. With a null or empty uniqueName, the folder itself is the result. Otherwise the
        /// folder's children are compared by exact, case-sensitive owner and unique name, which are
        /// the values addObjectNodes stores. When nothing matches, matchedNode keeps the value the
        /// caller passed in, so the caller starts it at null, as resetRefreshFlag does.
        /// </summary>
        public static void FindNodeToAddResult(string connName, ObjectType objectType, string owner, string uniqueName, ref ExpTreeNode matchedNode)
        {
            if (explorerCtl.TreeView != null && explorerCtl.TreeView.Nodes.Count != 0 && explorerCtl.TreeView.Nodes[0].Nodes.Count != 0)
            {
                ExpTreeNode treeNode;
                foreach (TreeNode con in explorerCtl.TreeView.Nodes[0].Nodes)
                {
                    treeNode = (ExpTreeNode)con;
                    // A connection that has no nodes yet is skipped, so no folder can be found
                    // under it.
                    if (string.Equals(treeNode.Text, connName) && treeNode.Nodes.Count != 0)
                    {
                        foreach (ExpTreeNode ob in con.Nodes)
                        {
                            treeNode = ob;
                            if (treeNode.objectType == objectType)
                            {
                                // The break leaves the folder loop, so the first folder of this
                                // type under the connection is the one returned.
                                if (uniqueName == null || uniqueName.Length == 0)
                                {
                                    matchedNode = treeNode;
                                    break;// from foreach
                                }
                                // Every child of a matching folder is cast to ObjectTreeNode as it
                                // is enumerated.
                                foreach (ObjectTreeNode sob in ob.Nodes)
                                {
                                    if (string.Equals(owner, sob.owner) && string.Equals(uniqueName, sob.uniqueName))
                                    {
                                        matchedNode = sob;
                                        break;// from foreach
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        private delegate void DeleteChildNodesDelegate();
        /// <summary>
        /// Builds a schema-qualified identifier. DB2 platform values use the specific name for
        /// stored procedures and functions. ORACLE and INFORMIX use the object name for stored
        /// procedures and the specific name for functions. For example, schema SALES with specific
        /// name SQL1 gives SALES.SQL1 for a DB2 function. Any other combination of type and
        /// platform returns null.
        /// </summary>
        public static String getObjectNameOrIDForPlatform(ObjectType objectType, DbPlatformName platformName, String objectName, String schemaName, String specificName)
        {
            String retVal = null;
            switch (platformName)
            {
                case DbPlatformName.DB2:
                case DbPlatformName.DB2LUW:
                case DbPlatformName.DB2ZOS:
                case DbPlatformName.DB2OS390:
                    if (objectType == ObjectType.STOREDPROCEDURE || objectType == ObjectType.FUNCTION)
                    {
                        retVal = schemaName + "." + specificName;
                    }

                    break;
                case DbPlatformName.ORACLE:
                case DbPlatformName.INFORMIX:
                    if (objectType == ObjectType.STOREDPROCEDURE)
                    {
                        retVal = schemaName + "." + objectName;
                    }
                    if (objectType == ObjectType.FUNCTION)
                    {
                        retVal = schemaName + "." + specificName;
                    }
                    break;

            }

            // Tables and views override the switch on every platform: schema SALES with name
            // ORDERS gives SALES.ORDERS. A null part is joined as empty text, so a null schema
            // gives .ORDERS.
            if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
            {//for all platforms
                retVal = schemaName + "." + objectName;
            }

            return retVal;
        }

        /// <summary>
        /// Follows the same rules as getObjectNameOrIDForPlatform but without the schema prefix, so
        /// a DB2 function yields its specific name alone. addObjectNodes stores this value as the
        /// node's uniqueName, and FindNodeToAddResult pairs it with the owner to find the node
        /// again.
        /// </summary>
        public static String getUniqueNameForPlatform(ObjectType objectType, DbPlatformName platformName, String objectName, String schemaName, String specificName)
        {
            String retVal = null;
            switch (platformName)
            {
                case DbPlatformName.DB2:
                case DbPlatformName.DB2LUW:
                case DbPlatformName.DB2ZOS:
                case DbPlatformName.DB2OS390:
                    if (objectType == ObjectType.STOREDPROCEDURE || objectType == ObjectType.FUNCTION)
                    {
                        retVal = specificName;
                    }

                    break;
                case DbPlatformName.ORACLE:
                case DbPlatformName.INFORMIX:

                    if (objectType == ObjectType.STOREDPROCEDURE)
                    {
                        retVal = objectName;
                    }
                    if (objectType == ObjectType.FUNCTION)
                    {
                        retVal = specificName;
                    }
                    break;

            }

            // Tables and views take the plain object name. This check runs after the switch, so it
            // also applies to platform values the switch does not list.
            if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
            {//for all platforms
                retVal = objectName;
            }

            return retVal;
        }
    }
}
