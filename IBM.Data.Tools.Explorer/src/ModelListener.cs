/*
 * Takes model results that arrive as XML text, finds the explorer tree node they belong to, and
 * fills it in. When the found node sits directly under a database node, the result is a list of
 * objects: their nodes are added and, if the user setting asks for it, each object's details are
 * attached to its own node as well. Otherwise the result holds details for one object. For
 * triggers, MQTs, procedures and functions, a result that is not XML is shown as source text; all
 * other results become detail nodes. TreeUtil does the tree searches and insertions, and the
 * output manager gets the status messages.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// GuidAttribute gives the class a fixed GUID for COM interop.
    /// </summary>
    [
    GuidAttribute("C07142CA-9CAD-4689-A9F2-B8CFE0E6D68F")
    ]
    public class ModelListener : ModelListenerBase
    {
        /// <summary>
        /// Set by the constructor; internal, so other classes in the same assembly can reach it.
        /// </summary>
        internal ModelUtil modelUtil;
        /// <summary>
        /// Receives status messages and retrieved source text; the message calls check it for null
        /// first.
        /// </summary>
        private OutputManager outputMgr;

#region Methods
        /// <summary>
        /// Static, so every ModelListener instance writes through this one tracer.
        /// </summary>
        private static CTrace traceMethodResultsAvlbl = new CTrace();

        /// <summary>
        /// Stores both references as given, without null checks.
        /// </summary>
        public ModelListener (OutputManager outputManager, ModelUtil modelUtil)
        {
            outputMgr = outputManager;
            this.modelUtil = modelUtil;
        }

        /// <summary>
        /// Entry point for one batch of results; eventData carries the connection, object type,
        /// owner, unique name, platform and the XML text.
        /// </summary>
        public override void ModelResultsAvailable(object sender, ModelResultEventArgs eventData)
        {
            traceMethodResultsAvlbl.enter("ModelResultsAvailable", CTrace.traceComponents.EXPLORER);

            //if there is no eventData - exit
            if (eventData == null || eventData.XmlResult == null || eventData.XmlResult.Length == 0)
                return;

            //find treenode - to add event results
            ExpTreeNode nodeToAdd = null;
            traceMethodResultsAvlbl.xml(12, eventData.XmlResult);
            // Matches on connection, object type, owner and unique name, and sets nodeToAdd
            // through ref; it stays null when nothing matches, and then the method goes straight
            // to the trace exit.
            TreeUtil.FindNodeToAddResult(eventData.ConnName, eventData.ObjType, eventData.Owner, eventData.UniqueName, ref nodeToAdd);
            traceMethodResultsAvlbl.text(14, "matchedNode found:" + (nodeToAdd != null ? nodeToAdd.Text : ""));

            //add result - to found node
            if (nodeToAdd != null)
            {
                //if parent - is database - add object nodes
                if (((ExpTreeNode)nodeToAdd.Parent).objectType == ObjectType.DATABASE)
                {
                    // The cast requires every node found under a database node to be an
                    // ObjectTreeNode; any other type throws InvalidCastException here.
                    ObjectTreeNode objNode = (ObjectTreeNode)nodeToAdd;

                    //add objects to tree
                    ArrayList added = TreeUtil.addObjectNodes(ref objNode, eventData.XmlResult);

                    //if we need to preload object details do it
                    //for example - table infos (columns, etc)
                    bool preloadSetting = false;
                    // The out parameter carries the user's preload choice; it starts as false.
                    UserSettingsUtil.getPreloadSetting(out preloadSetting);
                    // Preloading runs only when addObjectNodes returned a list and the setting is
                    // on.
                    if (added != null && preloadSetting == true)
                    {
                        // Any exception during preloading is swallowed, so the object nodes
                        // already added stay in the tree.
                        try
                        {
                            // The same XML is parsed again, this time as a document, so that each
                            // object element can be walked.
                            XmlDocument detailXmlDoc = new XmlDocument();
                            detailXmlDoc.LoadXml(eventData.XmlResult);
                            String owner = null;
                            String objNameElemName = null;
                            String ownerValue = null;
                            String objName = null;
                            // owner and objNameElemName receive element names, not values; which
                            // child elements hold an object's owner and name depends on the object
                            // type and platform.
                            new CacheUtil().getObjectColumnForPlatform(eventData.ObjType, eventData.PlatformName, out owner, out objNameElemName);
                            traceMethodResultsAvlbl.text(16, eventData.PlatformName.ToString() + owner + ":" + objNameElemName);
                            // For example, when ObjType is TABLE, only top-level children named
                            // TABLE are handled, and the owner and name child elements are read
                            // from each one.
                            foreach (XmlNode objectNode in detailXmlDoc.DocumentElement.ChildNodes)
                            {
                                // each object of the cache result is an element named after its type
                                if (objectNode.Name.Equals(eventData.ObjType.ToString()))
                                {
                                    traceMethodResultsAvlbl.text(16, objectNode.Name);
                                    foreach (XmlNode attribs in objectNode.ChildNodes)
                                    {
                                        traceMethodResultsAvlbl.text(16, attribs.Name);
                                        // Both tests run on every child, and a later matching
                                        // child overwrites an earlier value.
                                        if (attribs.Name.Equals(owner))
                                        {
                                            ownerValue = attribs.InnerText;
                                        }
                                        if (attribs.Name.Equals(objNameElemName))
                                        {
                                            objName = attribs.InnerText;
                                        }
                                    }
                                    traceMethodResultsAvlbl.text(17, ownerValue + ":" + objName + ":" + eventData.ConnName + ":" + eventData.ObjType.ToString());
                                    // Reset before the search because FindNodeToAddResult reports
                                    // its match only through the ref argument.
                                    nodeToAdd = null;
                                    TreeUtil.FindNodeToAddResult(eventData.ConnName, eventData.ObjType, ownerValue, objName, ref nodeToAdd);
                                    if (nodeToAdd != null)
                                    {
                                        traceMethodResultsAvlbl.text(18, "details matchedNode found:" + nodeToAdd.Text);
                                        ObjectTreeNode objNodeDetails = (ObjectTreeNode)nodeToAdd;
                                        // OuterXml passes this one object element, tags included,
                                        // as that node's details.
                                        TreeUtil.addObjectDetailsNodes(ref objNodeDetails, objectNode.OuterXml);
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }
                //else - add object details
                else
                {
                    // Set to true only when the result fails to parse as XML and has been shown as
                    // source; that skips the details grid.
                    bool triggerStmtRetrievedFromCatalog = false;

                    //if DB2 V6/V7 trigger is retrieved - search source by parts ... 
                    if (eventData.ObjType == ObjectType.TRIGGER
                        || eventData.ObjType == ObjectType.MQT
                        || eventData.ObjType == ObjectType.PROCEDURE || eventData.ObjType == ObjectType.FUNCTION)
                    {
                        //try to display trigger from source - first - if fails - show it in grid 
                        if (eventData.XmlResult != null && eventData.XmlResult.Length != 0)
                        {
                            // For triggers, MQTs and routines, a result that does not parse as XML is
                            // the source file; only that case skips the details grid.
                            try
                            {
                                // The parse only tests whether the text is XML; the document
                                // itself is never used.
                                XmlDocument objDoc = new XmlDocument();
                                objDoc.LoadXml(eventData.XmlResult);
                            }
                            catch (Exception) 
                            {
                                //display 'Retrieved Trigger Statement From Database '
                                if (outputMgr != null)
                                {
                                    // These strings are the message arguments: an empty first
                                    // entry and the connection name.
                                    String[] strArr = { "", eventData.ConnName };
                                    outputMgr.addMessage(CNLS.loadString("TaskRetrievedSourceFromDatabase", strArr));
                                }

                                //show trigger source 
                                outputMgr.displaySource(eventData.XmlResult);

                                //show flag to skip trigger details
                                triggerStmtRetrievedFromCatalog = true;
                            }
                        }
                    }

                    //if trigger is not retrieved correctly show it as grid
                    if (!triggerStmtRetrievedFromCatalog)
                    {
                        //display 'Retrieved Details From Database '
                        if (outputMgr != null)
                        {
                            String[] strArr = {"", eventData.ConnName };
                            outputMgr.addMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", strArr));
                        }

                        // Reached for all other object types, and for the listed types when the
                        // result parsed as XML; the whole result becomes the details of the found
                        // node.
                        ObjectTreeNode objNode = (ObjectTreeNode)nodeToAdd;
                        TreeUtil.addObjectDetailsNodes(ref objNode, eventData.XmlResult);
                    }
                }
            }
            // Closes the trace scope opened by enter at the start of the method.
            traceMethodResultsAvlbl.exit();
        }
#endregion
    }
}
