/*
 * Connects the explorer tree to a shared master Model: it forwards fetch, refresh and connection
 * requests to `master`, reports progress and errors through the OutputManager, and turns returned
 * XML into tree nodes through TreeUtil. `initializeModel` has to run before any other call,
 * because it creates `master` and every other method uses it without a null check. The get methods
 * return XML strings. A synchronous result that fails to parse as XML is echoed as an error
 * message. A null result in asynchronous, non-cache-only mode produces a "getting from database"
 * message. `performNodeClick` picks a fetch from the type of the clicked node's parent, and
 * `getCodegenXml` merges connection and object XML into one code-generation document.
 */
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.ComponentModel.Design;
using EnvDTE;

namespace IBM.Data.Tools.Explorer
{
	/// <summary>
	/// Fixed COM GUID for the class, from System.Runtime.InteropServices.
	/// </summary>
	[GuidAttribute("0CDC8C3B-7C27-4992-A3E1-E8391B4614BA")]
	public class ModelUtil
	{
		/// <summary>
		/// Static, so every ModelUtil instance writes to the same trace object.
		/// </summary>
		private static CTrace traceMethodX = new CTrace();
		private ModelListener modelListener;
		private OutputManager outputManager;
		/// <summary>
		/// Stays null until initializeModel succeeds; other classes in the assembly can reach it
		/// because it is internal.
		/// </summary>
		internal Model master = null;

		public ModelUtil()
		{
		}

		public OutputManager OutputManager
		{
			get
			{
				return this.outputManager;
			}
			set
			{
				outputManager = value;
			}
		}

		/// <summary>
		/// Returns false if Model.createMaster returns null, otherwise whatever master.Initialize
		/// reports; on the early return the trace exit call is not made.
		/// </summary>
		internal bool initializeModel()
		{
			traceMethodX.enter("initializeModel");

			// The listener is given the current outputManager, so the OutputManager property must
			// be set before this call or the listener receives null.
			modelListener = new ModelListener(outputManager, this);
			if(modelListener == null)
			{
				return false;
			}
			traceMethodX.text(CTrace.Level.All, "");
            
			// Assigned before Initialize runs, so `master` is non-null even if Initialize then
			// returns false.
			master = Model.createMaster(modelListener);
			if(master == null)
			{
				return false;
			}

			traceMethodX.text(CTrace.Level.All, "");
			
			bool bSuccess = false;
			
			bSuccess = master.Initialize();
			traceMethodX.text(CTrace.Level.All, "bSuccess:"+bSuccess.ToString());

			traceMethodX.exit(CTrace.Level.All);
			return bSuccess;
		}

		/// <summary>
		/// Wraps master.getServerObjects and adds user messages around the result; the XML string
		/// is returned unchanged in every case.
		/// </summary>
		internal string getServerObjects(ObjectType objectType, Filter filter, string connName, bool bCacheOnly, bool bRunSync)
		{
			string strXml = null;
			strXml = master.getServerObjects(objectType, filter, connName, bCacheOnly, bRunSync);
			//#643175, give users more descriptive error message.
            if(strXml !=null && strXml.Length != 0)
			{
				// Parsing is done only to check the text; the document is thrown away. If the text
				// is not well-formed XML, the whole string is shown as the error message but is
				// still returned to the caller.
				if(bRunSync)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(strXml);
					}
					catch(Exception)
					{
						string[] strMsgInserts = new string[1] {strXml};
						outputManager.addMessage(CNLS.loadString("GeneralErrorWindow", strMsgInserts));
					}
				}
			}

			// Example: objectType for tables, connection "SAMPLE", bCacheOnly false, bRunSync
			// false and a null result give a TaskGettingFromDatabase message with the type's
			// display name and "SAMPLE" inserted; a cache-only or synchronous call that gets null
			// adds no message.
			if(strXml == null && !bCacheOnly && !bRunSync)
			{
				string[] strMsgInserts = new string[2] { XmlObjectUtil.getObjectTypeDisplayName(objectType), connName};
				outputManager.addMessage(CNLS.loadString("TaskGettingFromDatabase", strMsgInserts));
			}
			return strXml;
		}

		/// <summary>
		/// Same validation and messaging as getServerObjects, but for one object's details; the
		/// object is named in messages as owner.uniqueName.
		/// </summary>
		internal string getObjectDetails(ObjectType objectType, string owner, string uniqueName, string connName, bool bCacheOnly, bool bRunSync)
		{
			string strXml = null;
			strXml = master.getServerObjectDetails(objectType, owner, uniqueName, connName, bCacheOnly, bRunSync);
			//#643175, give users more descriptive error message.
			if(strXml !=null && strXml.Length != 0)
			{
				if(bRunSync)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(strXml);
					}
					catch(Exception)
					{
						String[] strMsgInserts = new string[1] {strXml};
						outputManager.addMessage(CNLS.loadString("GeneralErrorWindow", strMsgInserts));
					}
				}
			}

            if(strXml == null && !bCacheOnly && !bRunSync)
			{
				// For owner "ADMIN" and uniqueName "EMP" the first insert is "ADMIN.EMP".
				string[] strMsgInserts = new string[2] { owner+"."+uniqueName, connName};
                outputManager.addMessage(CNLS.loadString("TaskGettingDetailsFromDatabase", strMsgInserts));
			}
			
			return strXml;
		}

		/// <summary>
		/// Same pattern as getServerObjects, but fetches the details of every object the filter
		/// selects.
		/// </summary>
		internal string getObjectsDetails(ObjectType objectType, Filter filter, string connName, bool bCacheOnly, bool bRunSync)
		{
			string strXml = null;
			strXml = master.getServerObjectsDetails(objectType, filter, connName, bCacheOnly, bRunSync);
			//#643175, give users more descriptive error message.
			if(strXml != null && strXml.Length != 0)
			{
				if(bRunSync)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(strXml);
					}
					catch(Exception)
					{
						String[] strMsgInserts = new string[1] {strXml};
						outputManager.addMessage(CNLS.loadString("GeneralErrorWindow", strMsgInserts));
					}
				}
			}

			if(strXml == null && !bCacheOnly && !bRunSync)
			{
				string[] strMsgInserts = new string[2] { XmlObjectUtil.getObjectTypeDisplayName(objectType), connName};
				outputManager.addMessage(CNLS.loadString("TaskGettingFromDatabase", strMsgInserts));
			}

			return strXml;
		}

		/// <summary>
		/// Unlike the get methods above, a null source always adds a message, because there are no
		/// cache-only or synchronous flags here.
		/// </summary>
		internal string getRoutineSource(ObjectType objectType, string owner, string uniqueName, string connName)
		{
			string strSource = null;
			strSource = master.getRoutineSource(objectType, owner, uniqueName, connName);

			if(strSource == null)
			{
				string[] strMsgInserts = new string[2] { owner+"."+uniqueName, connName};
				outputManager.addMessage(CNLS.loadString("TaskGettingSourceFromDatabase", strMsgInserts));
			}
			
			return strSource;
		}

		/// <summary>
		/// The message is added before the refresh starts. The user's preload setting then decides
		/// which model refresh runs: the prefetch variant when it is on, the plain one when it is
		/// off.
		/// </summary>
		internal void refreshServerObjects(ObjectType objectType, Filter filter, string connName)
		{
			string[] strMsgInserts = new string[2] { XmlObjectUtil.getObjectTypeDisplayName(objectType), connName};
			outputManager.addMessage(CNLS.loadString("RefreshingFromDatabase", strMsgInserts));
			bool bDoPrefetch = false;
			UserSettingsUtil.getPreloadSetting(out bDoPrefetch);
			if(!bDoPrefetch)
			{
				master.refreshServerObjects(objectType, filter, connName);
			}
			else
			{
				master.refreshServerObjectsPrefetch(objectType, filter, connName);
			}
		}

		/// <summary>
		/// Adds the progress message first, then forwards the refresh; note the parameter order is
		/// owner, name, type, connection.
		/// </summary>
		internal void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType, string connName)
		{
            string[] strMsgInserts = new string[2] { owner + "." + uniqueName, connName};
            outputManager.addMessage(CNLS.loadString("RefreshingDetailsFromDatabase", strMsgInserts));
			master.refreshServerObjectDetails(owner, uniqueName, objectType, connName);
		}

		/// <summary>
		/// Direct pass-through; getAllModelConnections calls it with null owner and name.
		/// </summary>
		internal bool removeObjectSync(string owner, string uniqueName, ObjectType objectType, string connName, DbPlatformName platformName)
		{
			return master.removeObjectSync(owner, uniqueName, objectType, connName, platformName);
		}

		internal void renameConnection(string oldConnName, string newConnName)
		{
			master.renameConnection(oldConnName, newConnName);
		}

		/// <summary>
		/// ArrayList.Contains uses Equals, so this check is case-sensitive, unlike checkDupConn; a
		/// null list counts as no duplicate.
		/// </summary>
		internal bool isConnNameDup(string newConnName)
		{
			bool bDup = false;

			ArrayList allConnNames = master.getAllConnectionNames();

			if(allConnNames != null)
			{
				if(allConnNames.Contains(newConnName))
				{
					bDup = true;
				}
			}

			return bDup;
		}

		public ArrayList getAllConnectionNames()
		{
			return master.getAllConnectionNames();
		}

		public string getAllConnections()
		{
			return master.getAllConnections();
		}
		/// <summary>
		/// Rebuilds the tree from every connection the model holds. Each connection gets a
		/// connection node plus four folders, added in this order: Schemas, Tables, Procedures,
		/// Functions. Each folder carries the filter stored for that connection and folder type.
		/// </summary>
		internal void getAllModelConnections(bool bCacheOnly)
		{
			ArrayList modelConnList = master.getAllModelConns();
			Filter filterObj = null;
			if(modelConnList != null)
			{
				// Existing root children are cleared only when there is at least one connection,
				// so an empty list leaves the current tree in place.
				if(modelConnList.Count != 0)
				{
					TreeUtil.deleteChildNodes(null);
				}

				foreach(ModelConn modelConn in modelConnList)
				{
					string connectionInfo = master.getConnectionInfoString(modelConn.ConnName, false);
					TreeUtil.addConnection(modelConn, connectionInfo);
					
					filterObj = master.getFilter(ObjectType.ObjectsFolder_Schemas, modelConn.ConnName);
					ExpTreeNode schemasNode = TreeUtil.addObjectsFolder(modelConn.ConnName, ObjectType.ObjectsFolder_Schemas, filterObj);
					// In cache-only mode the folder is clicked first, then each node it has after
					// that click, so the tree is filled from cached data only.
					if(bCacheOnly)
					{
						this.performNodeClick(schemasNode, true, false);
						foreach(ExpTreeNode childNode in schemasNode.Nodes)
						{
							this.performNodeClick(childNode, true, false);
						}
					}
					filterObj = master.getFilter(ObjectType.ObjectsFolder_Tables, modelConn.ConnName);
					ExpTreeNode tablesNode = TreeUtil.addObjectsFolder(modelConn.ConnName, ObjectType.ObjectsFolder_Tables, filterObj);
                    if (bCacheOnly)
					{
						this.performNodeClick(tablesNode, true, false);
						foreach(ExpTreeNode childNode in tablesNode.Nodes)
						{
							this.performNodeClick(childNode, true, false);
						}
					}

					filterObj = master.getFilter(ObjectType.ObjectsFolder_Procedures, modelConn.ConnName);
					ExpTreeNode proceduresNode = TreeUtil.addObjectsFolder(modelConn.ConnName, ObjectType.ObjectsFolder_Procedures, filterObj);
					if(bCacheOnly)
					{
						this.performNodeClick(proceduresNode, true, false);
						foreach(ExpTreeNode childNode in proceduresNode.Nodes)
						{
							this.performNodeClick(childNode, true, false);
						}
					}

					filterObj = master.getFilter(ObjectType.ObjectsFolder_Functions, modelConn.ConnName);
					ExpTreeNode functionsNode = TreeUtil.addObjectsFolder(modelConn.ConnName, ObjectType.ObjectsFolder_Functions, filterObj);
					if(bCacheOnly)
					{
						this.performNodeClick(functionsNode, true, false);
						foreach(ExpTreeNode childNode in functionsNode.Nodes)
						{
							this.performNodeClick(childNode, true, false);
						}
					}
					
					if(!bCacheOnly)
					{
						this.removeObjectSync(null, null, ObjectType.SPFilter, modelConn.ConnName, DbPlatformName.NONE);
					}
				}
			}
		}

		/// <summary>
		/// Does the work for a click based on the type of the clicked node's parent. Root nodes
		/// have no parent and do nothing. Any exception, including a failed cast when a node is not
		/// the expected subclass, is shown in a message box and not rethrown.
		/// </summary>
		internal void performNodeClick(ExpTreeNode clickedNode, bool bCacheOnly, bool bRunSync)
		{
			try
			{
				traceMethodX.enter("performNodeClick");

				traceMethodX.text(CTrace.Level.All, ""+clickedNode.objectType);
				
				string strXml = null;			
				ExpTreeNode parentNode = (ExpTreeNode)(clickedNode.Parent);
				if(parentNode != null)
				{
					switch(parentNode.objectType)
					{
						case ObjectType.Connections:
							// Only an SPFilter node directly under a connection that already has
							// children gets its image updated.
							if(clickedNode.objectType == ObjectType.SPFilter && clickedNode.Nodes.Count > 0)
							{
								((ConnTreeNode)clickedNode).setImage();
							}
							break;
						case ObjectType.SPFilter:
							ObjectTreeNode nodeObject  = (ObjectTreeNode)clickedNode;
							// Skipped while a prefetch has marked the node as refreshing, or when
							// it already holds XML. The parent's text is used as the connection
							// name, and child nodes are added only when the call is cache-only and
							// XML came back.
							if(nodeObject.bRefreshInProgress == false && (nodeObject.xml == null || nodeObject.xml.Length == 0))
							{
								strXml = this.getServerObjects(nodeObject.objectType, nodeObject.FilterObj, parentNode.Text, bCacheOnly, bRunSync);
								if(strXml != null && bCacheOnly)
								{
									TreeUtil.addObjectNodes(ref nodeObject, strXml);
								}
							}
							break;
						case ObjectType.ObjectsFolder_Schemas:
						case ObjectType.ObjectsFolder_Tables:
						case ObjectType.ObjectsFolder_Procedures:
						case ObjectType.ObjectsFolder_Functions:
							// Children of a folder are skipped while the folder itself is
							// refreshing. A child whose own type is Connections is also skipped.
							if(clickedNode.objectType != ObjectType.Connections && ((ObjectTreeNode) clickedNode.Parent).bRefreshInProgress==false)
							{
								if(((ObjectTreeNode)clickedNode).xml == null || ((ObjectTreeNode)clickedNode).xml.Length == 0)
								{
									ObjectTreeNode objectNode = (ObjectTreeNode)clickedNode;
									// The connection name is the grandparent's text, one level
									// above the folder node.
									strXml = this.getObjectDetails(objectNode.objectType, objectNode.owner, objectNode.uniqueName, parentNode.Parent.Text, bCacheOnly, bRunSync);
									if(strXml != null)
									{
										if(bCacheOnly)
										{
											TreeUtil.addObjectDetailsNodes(ref objectNode, strXml);
										}
									}
								}
							}
							break;

						default:
							break;
					}
				}
				traceMethodX.exit(CTrace.Level.All);
			}
			catch(Exception e)
			{
				string[] strMsgInserts = new string[1] { e.Message};
				MessageBox.Show(
					CNLS.loadString("GeneralErrorWindow", strMsgInserts),
					CNLS.loadString("GeneralError"));
			}
		}

		internal void setFilter(ObjectType objectType, Filter filter, string connName)
		{
			master.setFilter(objectType, filter, connName);
		}
		internal void DeleteConnection(string connName)
		{
			master.removeConnection(connName);
		}
		/// <summary>
		/// Compares alias and user name without regard to case and stops at the first match. If
		/// either argument is null, the result is false.
		/// </summary>
		internal bool checkDupConn(string dbAlias, string userID)
		{
			bool bDup = false;
		
			if(dbAlias!=null && userID!=null)
			{
				ArrayList connList = master.getAllModelConns();
				if(connList != null)
				{
					foreach(ModelConn conn in connList)
					{
						// Example: alias "sample" and user "DB2ADMIN" match a stored connection
						// with "SAMPLE" and "db2admin".
						if(String.Compare(conn.DatabaseAliasName, dbAlias, true) == 0 && String.Compare(conn.UserName, userID, true) == 0)
						{
							bDup = true;
							break;
						}
					}
				}
			}
			
			return bDup;
		}
        
		/// <summary>
		/// Builds a ModelConn from the dialog. For an online connection it probes the database to
		/// fill in platform, version and connection string. The model is updated only if the probe,
		/// or one retry with new credentials, succeeds. The new ModelConn is returned either way;
		/// on cancel or failure `xml` stays null.
		/// </summary>
		internal ModelConn modifyConnection(AddConnDlg dlg, string org_connName, out string xml)
		{
			xml = null;

			ModelConn newModelConn = dlg.initializeModelFromDlg();
			bool bCanceled = false;
 
			if(dlg.OnlineConn)
			{
				DbPlatformName platformName;
				DbPlatformVersion platformVersion;
				string connString;
				
				try
				{
					// The probe's outputs are copied onto both the ModelConn and the dialog, so
					// they stay in step.
					DbUtil.dummyOpenGetPlatform(newModelConn, out platformName, out platformVersion, out connString);

					newModelConn.PlatformName = platformName;
					newModelConn.PlatformVersion = platformVersion;
					newModelConn.ConnString = connString;
					dlg.ConnString = connString;
				}
				catch // Probablt connection failed
				{
					// On any failure the user can supply a new user name and password; the
					// connection is tried once more.
					RetryConnDlg retryDlg = new RetryConnDlg();
					DialogResult retryResult = retryDlg.ShowDialog();

					if(retryResult == DialogResult.OK)
					{
						newModelConn.UserName = retryDlg.Username;
						newModelConn.Password = retryDlg.Password;

						try
						{
							DbUtil.dummyOpenGetPlatform(newModelConn, out platformName, out platformVersion, out connString);

							newModelConn.PlatformName = platformName;
							newModelConn.PlatformVersion = platformVersion;
							newModelConn.ConnString = connString;

							// The connection name is rebuilt from the new credentials. Alias
							// "SAMPLE" with user "db2inst1" gives "SAMPLE.db2inst1"; an empty user
							// gives just "SAMPLE".
							if(newModelConn.UserName != null && newModelConn.UserName.Length > 0)
							{
								newModelConn.ConnName = newModelConn.DatabaseAliasName+"."+newModelConn.UserName;
							}
							else
							{
								newModelConn.ConnName = newModelConn.DatabaseAliasName;
							}
							dlg.ConnString = connString;
						}
						catch (Exception)
						{
							System.Windows.Forms.MessageBox.Show(CNLS.loadString("ConnectionFailed"));
							bCanceled = true;
						}
					}
					else
					{
						bCanceled = true;
					}
				}
			}
			else
			{
				// Offline connections are not probed, so the connection string comes straight from
				// the dialog.
				newModelConn.ConnString = dlg.ConnString;
			}


			// Cancel on the retry dialog, or a second failed probe, skips both the model update
			// and the tree selection.
			if(bCanceled == false)
			{
				xml = master.modifyConnection(org_connName, newModelConn);
				TreeUtil.selectConnection(newModelConn);
			}
			
			return newModelConn;
		}

		// If the object details are not in the server cache/local cache/model cache
		// then get them from the DB very quickly to show in GUI(async). 
		// The cache is filled asyncronously in the masterModel.
		internal void getDetailsSyncOrAsync(ExpTreeNode clickedNode, bool bSync, ref bool bGettingNodes)
		{
			// Unlike performNodeClick, this assumes the clicked node has a parent. It sets
			// bGettingNodes to true only when it starts a fetch and never sets it to false, so
			// otherwise the caller's value is kept.
			ObjectType parentType = ((ExpTreeNode)clickedNode.Parent).objectType;
			switch(parentType)
			{
				case ObjectType.ObjectsFolder_Schemas:
				case ObjectType.ObjectsFolder_Tables:
				case ObjectType.ObjectsFolder_Procedures:
				case ObjectType.ObjectsFolder_Functions:
					if(clickedNode.objectType != ObjectType.Connections && (((ObjectTreeNode)clickedNode).xml == null || ((ObjectTreeNode)clickedNode).xml.Length == 0))
					{
						if(bSync)
						{
							// The message is added here in synchronous mode because
							// getObjectDetails only reports a null result in asynchronous mode.
							string[] strMsgInserts = new string[2]{((ObjectTreeNode)clickedNode).owner + "."+((ObjectTreeNode)clickedNode).uniqueName , clickedNode.Parent.Parent.Text};
						    string msg = CNLS.loadString("TaskGettingDetailsFromDatabase", strMsgInserts);
							if(outputManager != null)
							{
								outputManager.addMessage(msg);
							}
						}

						// Passing bCacheOnly false means performNodeClick does not add the
						// returned XML to the tree.
						this.performNodeClick(clickedNode, false, bSync);
						bGettingNodes = true;
					}
					break;
				case ObjectType.SPFilter: // Expanding SP Tree Node
					if(((ObjectTreeNode)clickedNode).xml == null || ((ObjectTreeNode)clickedNode).xml.Length == 0)
					{
						if(bSync)
						{
							// The object list node sits directly under its connection, so the
							// parent's text is the connection name.
							string[] strMsgInserts = new string[2]{XmlObjectUtil.getObjectTypeDisplayName(clickedNode.objectType), clickedNode.Parent.Text};
						    string msg = CNLS.loadString("TaskGettingFromDatabase", strMsgInserts);
							if(outputManager != null)
							{
								outputManager.addMessage(msg);
							}
						}
						performNodeClick(clickedNode, false, bSync);
						bGettingNodes = true;
					}
					break;
				case ObjectType.Connections:
				case ObjectType.ObjectsFolder_Columns:
				case ObjectType.ObjectsFolder_Parameters:
				case ObjectType.ObjectsFolder_FunctionView:
				default:
					break;
			}
		}

		// This is called only to create a new connection from GUI.
		internal string createConnection(AddConnDlg dlg)
		{
			// Returns the XML from master.addConnection, or null if the dialog created no
			// ModelConn.
			string xml = null;

			ModelConn newModelConn = dlg.ModelConnCreated;

			// The filter is empty unless the dialog's filter option is on. The same filter is
			// given to the model and to all four folders.
			Filter filterObj = new Filter();
			if(dlg.UseFilter)
			{
				filterObj = dlg.FilterValues;
			}

			if(newModelConn != null)
			{
				xml = master.addConnection(newModelConn, filterObj);
				// The folders are added only when the tree accepted the connection node. They go
				// in the same order as in getAllModelConnections.
				ExpTreeNode connectionNode = TreeUtil.addConnection(newModelConn, xml);
				if(connectionNode != null)
				{
					bool bDoPrefetch = false;
					UserSettingsUtil.getPreloadSetting(out bDoPrefetch);

					ExpTreeNode objectNode = TreeUtil.addObjectsFolder(newModelConn.ConnName, ObjectType.ObjectsFolder_Schemas, filterObj);
					if(objectNode != null)
					{
						// With preload on, each folder starts a model prefetch as soon as it is
						// created.
						if(bDoPrefetch)
						{ // Don't go view the XML for the connection if prefetch is on as it is already there.
							prefetch((ObjectTreeNode)objectNode);
						}
					}

					objectNode = TreeUtil.addObjectsFolder(newModelConn.ConnName, ObjectType.ObjectsFolder_Tables, filterObj);
					if(objectNode != null)
					{
						if(bDoPrefetch)
						{
							prefetch((ObjectTreeNode)objectNode);
						}
					}

					objectNode = TreeUtil.addObjectsFolder(newModelConn.ConnName, ObjectType.ObjectsFolder_Procedures, filterObj);
					if(objectNode != null)
					{
						if(bDoPrefetch)
						{
							prefetch((ObjectTreeNode)objectNode);
						}
					}

					objectNode = TreeUtil.addObjectsFolder(newModelConn.ConnName, ObjectType.ObjectsFolder_Functions, filterObj);
					if(objectNode != null)
					{
						if(bDoPrefetch)
						{
							prefetch((ObjectTreeNode)objectNode);
						}
					}
					
					TreeUtil.selectConnection(newModelConn);
				}
			}

			return xml;
		}
		
		/// <summary>
		/// Marks the folder as refreshing before asking the model to prefetch, which makes
		/// performNodeClick skip this folder and its children. This class only ever sets the flag
		/// to true.
		/// </summary>
		internal void prefetch(ObjectTreeNode clickedNode)
		{
			clickedNode.bRefreshInProgress = true;

			{
				// The folder's parent is the connection node, so its text is the connection name
				// used in the message and the prefetch.
				string[] strMsgInserts = new string[2] { XmlObjectUtil.getObjectTypeDisplayName(clickedNode.objectType), clickedNode.Parent.Text};
				outputManager.addMessage(CNLS.loadString("TaskGettingFromDatabase", strMsgInserts));
				master.prefetch(clickedNode.objectType, clickedNode.FilterObj, clickedNode.Parent.Text);
			}
		}
		/// <summary>
		/// Builds a code-generation document whose layout depends on the clicked node's parent. It
		/// returns null when there is no XML for the node or the parent type is not handled.
		/// Malformed XML makes LoadXml throw, and nothing here catches it.
		/// </summary>
		internal XmlDocument getCodegenXml(ExpTreeNode clickedNode)
		{
			XmlDocument xmlCCDoc = null;
			XmlNode codeGenConnNode = null;

			string xml = null;
			ObjectTreeNode otn = null;

			traceMethodX.enter("getCodegenXml");
            
			ExpTreeNode parentNode = (ExpTreeNode)clickedNode.Parent;
			switch(parentNode.objectType)
			{
				case ObjectType.Connections: // Code Generation for File, Conn, Table
					// The second argument is true here, whereas getAllModelConnections passes
					// false for tree display.
					xml = master.getConnectionInfoString(clickedNode.Text, true);
					if(xml != null)
					{
						createCodegenHeader(out xmlCCDoc, out codeGenConnNode, clickedNode.objectType + "");

						//Attach the connection xml
						XmlDocument modelConnDoc = new XmlDocument();
						modelConnDoc.LoadXml(xml);

						XmlNode modelConnRootNode = modelConnDoc.DocumentElement;
						XmlNode importedConnNode = xmlCCDoc.ImportNode(modelConnRootNode, true);
						codeGenConnNode.AppendChild(importedConnNode);
						
					}
					break;
				case ObjectType.ObjectsFolder_Schemas:
				case ObjectType.ObjectsFolder_Tables:
				case ObjectType.ObjectsFolder_Procedures:
				case ObjectType.ObjectsFolder_Functions: // Code Generation for File, Conn, Schema/Table/Procedure/Function
					// A Connections-typed node under a folder makes the folder itself the source
					// of the object XML. Its header type becomes SPFilterObject, and the
					// connection node is one level higher.
					if(clickedNode.objectType == ObjectType.Connections)
					{
						otn = (ObjectTreeNode)clickedNode.Parent;
					}
					else
					{
						otn = (ObjectTreeNode)clickedNode;
					}

					xml = otn.xml;
					if(xml != null)
					{
						if(clickedNode.objectType == ObjectType.Connections)
						{
							createCodegenHeader(out xmlCCDoc, out codeGenConnNode, CacheElem.ObjectType_SPFilterObject + "");
						}
						else
						{
							createCodegenHeader(out xmlCCDoc, out codeGenConnNode, clickedNode.objectType + "");
						}

						//Attach the connection xml
						XmlDocument modelConnDoc = new XmlDocument();
						if(clickedNode.objectType == ObjectType.Connections)
						{
							modelConnDoc.LoadXml(((ConnTreeNode)parentNode.Parent.Parent).Xml);
						}
						else
						{
							modelConnDoc.LoadXml(((ConnTreeNode)parentNode.Parent).Xml);
						}

						XmlNode modelConnRootNode = modelConnDoc.DocumentElement;
						XmlNode importedConnNode = xmlCCDoc.ImportNode(modelConnRootNode, true);
						codeGenConnNode.AppendChild(importedConnNode);

						//No object tag in Connections XML file but need one for this.
						XmlNode codeGenObjectNode = xmlCCDoc.CreateNode(XmlNodeType.Element, parentNode.objectType + "S", "");
						importedConnNode.AppendChild(codeGenObjectNode);

						//Attach the object xml
						XmlDocument modelObjectDoc = new XmlDocument();
						modelObjectDoc.LoadXml(xml);
						XmlNode modelObjectRootNode = modelObjectDoc.DocumentElement;
						XmlNode importedObjectNode = xmlCCDoc.ImportNode(modelObjectRootNode, true);
						codeGenObjectNode.AppendChild(importedObjectNode);

						//For objects folders, add some more info
						if(clickedNode.objectType == ObjectType.Connections)
						{
							//<FILTERS> node and subnodes
							XmlNode filtersNode = xmlCCDoc.CreateNode(XmlNodeType.Element, CodeGenElem.ConstSPFiltersCode + "", "");
							importedObjectNode.AppendChild(filtersNode);

							XmlNode connNameNode = xmlCCDoc.CreateNode(XmlNodeType.Element, CodeGenElem.ConstConnNameCode + "", "");
							filtersNode.AppendChild(connNameNode);

							connNameNode.InnerText = clickedNode.Text;
						}
					}
					break;
				case ObjectType.SPFilter:
					otn = (ObjectTreeNode)clickedNode;
					// An SPFilter node's parent is its connection, so only the connection
					// information goes into the document.
					xml = master.getConnectionInfoString(parentNode.Text, true);
					if(xml != null)
					{
						createCodegenHeader(out xmlCCDoc, out codeGenConnNode, clickedNode.objectType + "");

						//Attach the connection xml
						XmlDocument modelConnDoc = new XmlDocument();
						modelConnDoc.LoadXml(xml);

						XmlNode modelConnRootNode = modelConnDoc.DocumentElement;
						XmlNode importedConnNode = xmlCCDoc.ImportNode(modelConnRootNode, true);
						codeGenConnNode.AppendChild(importedConnNode);
					}

					break;
				default:
					break;
			}

			// The finished document is traced only when one was built.
			if(xmlCCDoc != null)
			{
				traceMethodX.xml(CTrace.Level.All, xmlCCDoc.OuterXml);
			}
			traceMethodX.exit(CTrace.Level.All);
			return xmlCCDoc;
		}

		// Code Generation utilities
		internal void createCodegenHeader(out XmlDocument codegenDoc, out XmlNode nodeObject, string objectTypeStr)
		{
			// Creates a new document whose root is OtherData. Under the root is an OS element,
			// returned in nodeObject. The OS element's first child is a TYPE element holding
			// objectTypeStr. Callers append the connection XML to nodeObject after this TYPE
			// element.
			codegenDoc = new XmlDocument();
			XmlNode codeGenTag = codegenDoc.CreateNode(XmlNodeType.Element, CodeGenElem.OtherData + "", "");
			codegenDoc.AppendChild(codeGenTag);

			nodeObject = codegenDoc.CreateNode(XmlNodeType.Element, CodeGenElem.Element_OS_Code + "", "");
			codeGenTag.AppendChild(nodeObject);
			
			XmlNode nodeObjectType = codegenDoc.CreateNode(XmlNodeType.Element, CodeGenElem.Element_TYPE_Code + "", "");
			nodeObjectType.InnerText = objectTypeStr;
			nodeObject.AppendChild(nodeObjectType);
		}
	}
}
