/*
 * Keeps a cached XML model of database connections and their server objects. Each getter first
 * asks CacheUtil for cached XML. On a miss it builds a task through TaskServerDataAccess and runs
 * it on the TaskManager, either synchronously (returning the processed XML) or asynchronously
 * (returning null). Asynchronous tasks get this model as their requestor, so their result sets
 * come back through TaskResultSetAdded, pass through CacheUtil.ProcessResult and go out to
 * modelResultEvent subscribers as ModelResultEventArgs. Most public methods take an optional
 * connection name and first call setDefaultConnection, which replaces the modelConn handed to each
 * data task created after it. getInstance returns null until the cache's DOM exists.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vmdlx 
{
	// These are the arguments used for the result set available event
	public class ModelResultEventArgs : EventArgs
	{
		/// <summary>
		/// XML produced by CacheUtil.ProcessResult. The synchronous getters return it when it is
		/// non-empty.
		/// </summary>
		public readonly string XmlResult;
		public readonly string ConnName;
		public readonly DbPlatformName PlatformName;
		public readonly string Owner;
		public readonly string UniqueName;
		public readonly ObjectType ObjType;

		/// <summary>
		/// The parameter order (xml, owner, name, type, connection, platform) differs from the
		/// field order, so pass arguments by position with care.
		/// </summary>
		public ModelResultEventArgs(string xmlResult, string owner, string uniqueName, ObjectType objectType, string connName, DbPlatformName platformName)
		{
			this.XmlResult = xmlResult;
			this.Owner = owner;
			this.UniqueName = uniqueName;
			this.ObjType = objectType;
			this.ConnName = connName;
			this.PlatformName = platformName;
		}
	}

	[GuidAttribute("719B8179-CF09-4017-A557-9D27E081F04F")]
	public class Model : IBM.Data.Tools.db2vtask.TaskRequestor 
	{
		// this is the delegate that the args are passed to so that the database model's 
		// users can process any interesting results.
		public delegate void ModelResultEventHandler ( object sender, ModelResultEventArgs eventData );

		/// <summary>
		/// Name of the last connection that a lookup matched. It is the fallback whenever a caller
		/// passes a null or empty connection name.
		/// </summary>
		internal string	defaultConnectionName;
		internal TaskManager taskManager;
		internal TaskServerDataAccess dataAccessServer;
		/// <summary>
		/// Connection given to each task. It is assigned through out arguments, so a failed lookup
		/// leaves it null while defaultConnectionName keeps its earlier value.
		/// </summary>
		internal ModelConn modelConn;
        private CacheUtil cacheUtil;        
        
		/// <summary>
		/// Set by the first createMaster call; every later call returns this same object.
		/// </summary>
		private static Model masterInstance = null;
        /// <summary>
        /// Static, so one tracer serves every Model instance.
        /// </summary>
        private static CTrace traceMethodX = new CTrace();

		public static Model createMaster (ModelListenerBase listener)
		{
			// Only one master instance of Model class per process.
			if( masterInstance == null)
			{
				// Only the first caller's listener is subscribed; listeners passed on later calls
				// are ignored.
				masterInstance = new Model(listener);
			}

			return masterInstance ;
		}

		/// <summary>
		/// Returns the cache's own XmlDocument reference, so edits made through it change the
		/// model's cached state.
		/// </summary>
		public XmlDocument DomInstance 
		{
			get { return cacheUtil.domInstance; }
		}

		/// <summary>
		/// No handler is attached here. Results still reach TaskResultSetAdded but raise the event
		/// to nobody unless a caller subscribes later.
		/// </summary>
		public Model()
		{
            cacheUtil = new CacheUtil();

			//client use
			taskManager = TaskManager.createTaskManager();
			dataAccessServer = new TaskServerDataAccess();
		}

		public Model(ModelListenerBase listener)
		{
            cacheUtil = new CacheUtil();

			//client use
			taskManager = TaskManager.createTaskManager();
			dataAccessServer = new TaskServerDataAccess();

			// register listener to notify of new message.
			if( listener != null)
			{
                // Binds the virtual ModelResultsAvailable, so a subclass override receives every
                // event this model raises.
                modelResultEvent += new ModelResultEventHandler(listener.ModelResultsAvailable);
			}
		}


		private void setInstanceConn(XmlDocument dom, string connName)
		{
			// The out argument writes the modelConn field itself, even when no matching connection
			// is found.
			cacheUtil.setInstanceConn(dom, connName, out modelConn);
			if (modelConn == null) // no matching conn info in dom
				return;

			defaultConnectionName = connName;
		}

		private void setAllConnections(XmlDocument dom)
		{
			cacheUtil.setAllConnections(dom);
		}

		public void setDefaultConnection(string connName)
		{
			// find the matching conn and initialize it.
			if (connName == null || connName.Length == 0)
				return;

			// An empty name returns before this call, leaving both modelConn and
			// defaultConnectionName as they were.
			cacheUtil.setConn(connName, out modelConn);
			if (modelConn == null) // no matching conn info in dom
				return;

			defaultConnectionName = connName;
		}

		public void setPlatformInfo(string connName, DbPlatformName platformName, DbPlatformVersion platformVersion)
		{
			// CacheUtil.setPlatformInfo addresses the connection by XPath, so the name is turned
			// into one first.
			string xpath = cacheUtil.buildXPathForConn(connName);
			cacheUtil.setPlatformInfo(xpath, platformName, platformVersion);
		}

		public bool Initialize()
		{
			return cacheUtil.InitializeDom();
		}

		public bool SaveToFileSystem()
		{
			return cacheUtil.saveToFileSystem();
		}

		/// <summary>
		/// Builds a separate Model with a new CacheUtil, bound to one connection of this model's
		/// DOM. A null or empty name, or a missing DOM, yields null.
		/// </summary>
		public Model getInstance(ModelListenerBase listener, string connName)
		{
			if (connName==null || connName.Length==0)
				return null;

			if (cacheUtil.domInstance == null) 
				return null;	

			Model newInstance = new Model(listener);
			newInstance.setInstanceConn(cacheUtil.domInstance, connName);

			return newInstance; 
		}

		public Model getInstance(string connName)
		{
			if (connName == null || connName.Length == 0)
				return null;

			if (cacheUtil.domInstance == null) 
				return null;	

			Model newInstance = new Model();
			newInstance.setInstanceConn(cacheUtil.domInstance, connName);

			return newInstance;
		}

		/// <summary>
		/// Binds the new model to all connections instead of one. Its defaultConnectionName stays
		/// null until setDefaultConnection is called.
		/// </summary>
		public Model getInstance(ModelListenerBase listener)
		{
			if (cacheUtil.domInstance == null) 
				return null;	

			Model newInstance = new Model(listener);
			newInstance.setAllConnections(cacheUtil.domInstance);

			return newInstance; 
		}

        /// <summary>
        /// Every overload taking connName uses this fallback: an empty name reselects
        /// defaultConnectionName, which looks modelConn up again.
        /// </summary>
        public string getServerObjects(ObjectType objectType, Filter filter, string connName, bool bCacheOnly, bool bRunSync)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
            return getServerObjects(objectType, filter, bCacheOnly, bRunSync);
		}


        /// <summary>
        /// Cached XML wins. With bCacheOnly set, a miss returns null and no server work is done.
        /// When bRunSync is set the method returns the result below; otherwise the task runs
        /// asynchronously and the method returns null.
        /// </summary>
        public string getServerObjects(ObjectType objectType, Filter filter, bool bCacheOnly, bool bRunSync)
		{
            string xml = null;

            xml = cacheUtil.getServerObjects(objectType, filter);
            if (xml == null && bCacheOnly == false)
            {
                TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(
                    objectType, filter, this, taskManager, modelConn);

                if (bRunSync)
                {
                    string errMessage = null;
                    ArrayList rl = task.RunSync(out errMessage);
                    // A non-empty error message is returned in place of XML, so callers cannot
                    // tell error text from XML by type alone.
                    if (errMessage != null && errMessage.Length != 0)
                    {
                        xml = errMessage;
                    }
                    else if (rl != null && rl.Count != 0)
                    {
                        // Only the first DataSet is processed, and only when it has at least one
                        // table; later list entries are ignored.
                        DataSet ds = (DataSet)rl[0];
                        if (ds != null && ds.Tables.Count != 0)
                        {
                            ModelResultEventArgs eventData = cacheUtil.ProcessResult(task, ds);
                            if (eventData != null && eventData.XmlResult != null && eventData.XmlResult.Length != 0)
                            {
                                xml = eventData.XmlResult;
                            }
                        }
                    }
                }
                else
                {
                    task.RunAsync();
                }
            }

            return xml;
		}

		public string getServerObjects(ObjectType objectType, string connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
            return getServerObjects(objectType);
		}

		public string getServerObjects(ObjectType objectType)
        {
            // Uses the filter stored for this type on the current connection. On a miss it always
            // fetches asynchronously and returns null.
            Filter filter = cacheUtil.getFilter(objectType);
            string xml = cacheUtil.getServerObjects(objectType, filter);
            if (xml == null)
            {
                TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(
                    objectType, filter, this, taskManager, modelConn);
                task.RunAsync();
            }

            return xml;
        }

		public void refreshServerObjects(ObjectType objectType, Filter filter, string connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
			refreshServerObjects(objectType, filter);
		}

		/// <summary>
		/// Skips the cache entirely and always fetches asynchronously with the given filter.
		/// </summary>
		public void refreshServerObjects(ObjectType objectType, Filter filter)
        {
			TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(
				objectType, filter, this, taskManager, modelConn);
			task.RunAsync();
        }

		public void prefetch(ObjectType objectType, Filter filter, string  connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
			prefetch(objectType, filter);
        }

		/// <summary>
		/// Batches the list fetch and the details fetch into one asynchronous TaskBatchExec. A
		/// factory result that is null is left out, and nothing runs if both are null.
		/// </summary>
		public void prefetch(ObjectType objectType, Filter filter)
        {
            // launch task to fetch the object list
			TaskGetServerObjects task1 = dataAccessServer.createTaskGetServerObjects(
				objectType, filter, this, taskManager, modelConn);
            // launch task to fetch the object details
			TaskGetServerObjectsDetails task2 = dataAccessServer.createTaskGetServerObjectsDetails(
				objectType, filter, this, taskManager, modelConn);

			// put the tasks in a array list for the batchTask
			ArrayList taskList = new ArrayList();
			if (task1 != null)
				taskList.Add(task1);
			if (task2 != null)
				taskList.Add(task2);

			if (taskList.Count != 0)
			{
				TaskBatchExec batchTask = dataAccessServer.createTaskBatchExec(taskList, this, taskManager);
				batchTask.RunAsync();
			}
        }


		public void refreshServerObjectsPrefetch(ObjectType objectType, Filter filter, string connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
			refreshServerObjectsPrefetch(objectType, filter);
        }

		/// <summary>
		/// Delegates wholly to prefetch, so a refresh and a prefetch issue the same batch.
		/// </summary>
		public void refreshServerObjectsPrefetch(ObjectType objectType, Filter filter)
        {
			prefetch(objectType, filter);
        }

		public void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType, string connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
            
			refreshServerObjectDetails(owner, uniqueName, objectType);
		}

		/// <summary>
		/// The refresh task is listed ahead of the details task, so the batch receives them in that
		/// order.
		/// </summary>
		public void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType)
		{
            // get the fresh copy of Object info from the server
            TaskRefreshServerObject refreshTask = dataAccessServer.createTaskRefreshServerObject(
                objectType, owner, uniqueName, this, taskManager, modelConn);

            // launch task to fetch the object details
            TaskGetServerObjectDetails detailTask = dataAccessServer.createTaskGetServerObjectDetails(
                objectType, owner, uniqueName, this, taskManager, modelConn);

            // put the tasks in a array list for the batchTask
            ArrayList taskList = new ArrayList();
			if (refreshTask != null)
				taskList.Add(refreshTask);
			if (detailTask != null)
				taskList.Add(detailTask);

			if (taskList.Count != 0)
			{
				TaskBatchExec batchTask = dataAccessServer.createTaskBatchExec(taskList, this, taskManager);
				batchTask.RunAsync();
			}
        }

		/// <summary>
		/// Returns true only when a drop statement ran and reported an error message. Success
		/// returns false, and so do types that issue no SQL (Alias, DatabaseConnection and unlisted
		/// types).
		/// </summary>
		public bool removeObjectSync(string owner, string uniqueName, ObjectType objectType, string connName, 
				DbPlatformName platformName)
		{
			bool bResult = false;
			string query = null;
			
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);
			

			// Build drop statement based on the ObjectType.
			switch (objectType)
			{
				case ObjectType.Table:
					query = "drop table ";
					break;
				case ObjectType.View:
					query = "drop view ";
					break;
				case ObjectType.Procedure:
					// DB2_ZOS uses the plain form. Other platforms use DROP SPECIFIC, so
					// uniqueName there must be the routine's specific name.
					if (platformName == DbPlatformName.DB2_ZOS)
						query = "drop procedure ";
					else
						query = "drop specific procedure ";
					break;
				case ObjectType.Function:
					if (platformName == DbPlatformName.DB2_ZOS)
						query = "drop function ";
					else
						query = "drop specific function ";
					break;
				case ObjectType.DatabaseConnection:
					// A connection's cached lists are emptied, their filters kept; no SQL is executed.
					cacheUtil.removeObject(null, null, ObjectType.ALL, modelConn);
					break;
				// Alias removal only touches the cache; query stays null, so no statement runs.
				case ObjectType.Alias:
					cacheUtil.removeObject(null, null, objectType, modelConn);
					break;					
			}

			System.String errorMessage = null;

			// Construct and execute the drop statement.
			if (query != null && query.Length!=0)
			{
				string quotedOwner = owner;
				string quotedName = uniqueName;
				quotedOwner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getQuotedNameForObject(quotedOwner);
				quotedName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getQuotedNameForObject(quotedName);

				// Example: owner " ADMIN " and name "T1 " on DB2_ZOS give "drop table ADMIN.T1";
				// other platforms join the quoted forms. On DB2_ZOS both names must be non-null,
				// because Trim is called on them.
				if (platformName == DbPlatformName.DB2_ZOS)
					query = query + owner.Trim() + "." + uniqueName.Trim();
				else
					query = query + quotedOwner + "." + quotedName;

				// A null requestor is passed, so the outcome reaches this method only through
				// RunSync's error message.
				TaskExecuteScript taskExecuteScript 
					= dataAccessServer.createTaskExecuteScript(query, "", null, taskManager, modelConn);

				taskExecuteScript.RunSync(out errorMessage);

				// The cache is changed only when the server reports no error, so a failed drop
				// leaves the cached entry in place.
				if (errorMessage == null || errorMessage.Length == 0)
				{
					//Update object list in the cache
					cacheUtil.removeObject(owner, uniqueName, objectType, modelConn);
				}
				else
				{
					bResult = true;
				}
			}

			return bResult;
		}
        
		
		public void refreshServerObjectsEx(String objectType)
		{
		}

		public string getServerObjectDetails(ObjectType objectType, string owner, string uniqueName,
			string connName, bool bCacheOnly, bool bRunSync)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);

			return getServerObjectDetails(objectType, owner, uniqueName, bCacheOnly, bRunSync);
		}

		public string getServerObjectDetails(ObjectType objectType, string owner, string uniqueName,
                	bool bCacheOnly, bool bRunSync)
                {
                	string xml = null;
                
                        // Same cache-then-task flow as getServerObjects, but the cache lookup is
                        // keyed by owner, name and the current modelConn.
                        xml = cacheUtil.getServerObjectDetails(objectType, owner, uniqueName, modelConn);
                        if ((xml == null) && (bCacheOnly == false))
                        {
                        	TaskGetServerObjectDetails task = dataAccessServer.createTaskGetServerObjectDetails(
                                                        objectType, owner, uniqueName, this, taskManager, modelConn);

                                if (bRunSync)
                                {
	                        string errMessage = null;
                                ArrayList rl = task.RunSync(out errMessage);
                                if (errMessage != null && errMessage.Length != 0)
                                {
                                    xml = errMessage;
                                }
                                else if (rl != null && rl.Count != 0)
                                {
                                    DataSet ds = (DataSet)rl[0];
                                    if (ds != null && ds.Tables.Count != 0)
                                    {
                                        ModelResultEventArgs eventData = cacheUtil.ProcessResult(task, ds);
                                        if (eventData != null && eventData.XmlResult != null && eventData.XmlResult.Length != 0)
                                        {
                                            xml = eventData.XmlResult;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                task.RunAsync();
                            }
                        }

                        return xml;
                }

		public string getServerObjectsDetails(ObjectType objectType, Filter filter, 
						string connName, bool bCacheOnly, bool bRunSync)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);

			return getServerObjectsDetails(objectType, filter, bCacheOnly, bRunSync);
		}

		/// <summary>
		/// Never reads the cache. With bCacheOnly set it returns null and does nothing; otherwise a
		/// details task always runs.
		/// </summary>
		public string getServerObjectsDetails(ObjectType objectType, Filter filter, bool bCacheOnly, bool bRunSync)
		{
			string xml = null;
            
			if (bCacheOnly == false)
			{
				TaskGetServerObjectsDetails task = dataAccessServer.createTaskGetServerObjectsDetails(
									objectType, filter, this, taskManager, modelConn);

				if (bRunSync)
				{
					string errMessage = null;
					ArrayList rl = task.RunSync(out errMessage);
					if (errMessage != null && errMessage.Length != 0)
					{
						xml = errMessage;
					}
					else if (rl != null && rl.Count != 0)
					{
						DataSet ds = (DataSet)rl[0];
						if (ds != null && ds.Tables.Count != 0)
						{
							ModelResultEventArgs eventData = cacheUtil.ProcessResult(task, ds);
							if (eventData != null && eventData.XmlResult != null && eventData.XmlResult.Length != 0)
							{
								xml = eventData.XmlResult;
						    }
						}
					}
				}
				else
				{
					task.RunAsync();
				}
			}

			return xml;
		}

		public string getRoutineSource(ObjectType objectType, string owner, string uniqueName, string connName)
		{
			if (connName != null && connName.Length!=0)
				setDefaultConnection(connName);
			else
				setDefaultConnection(this.defaultConnectionName);

			return getRoutineSource(objectType, owner, uniqueName);
		}

		public string getRoutineSource(ObjectType objectType, string owner, string uniqueName)
        {
			// An empty cached source counts as a miss and starts an asynchronous fetch, yet the
			// empty or null value is still returned.
			string xml = cacheUtil.getRoutineSource(objectType, owner, uniqueName, modelConn);
			if (xml == null || xml.Length == 0)
			{
				TaskGetRoutineSource task = dataAccessServer.createTaskGetRoutineSource(
					objectType, owner, uniqueName, this, taskManager, modelConn);
				task.RunAsync();
			}
			return xml;
        }

		//
		// Get db connection info
		//
		public ModelConn getConnectionInfo()
		{
			// Returns null until a default connection is set, because the overload rejects null
			// names.
			return getConnectionInfo(defaultConnectionName);
		}

		public ModelConn getConnectionInfo(string connName)
		{
			if (connName==null || connName.Length==0)
				return null;

			ModelConn mdlConn = null;
			
			cacheUtil.getConnectionInfo(connName, out mdlConn);
			
			return mdlConn;
		}

		public string getConnectionInfoString(string connName, bool bDeep)
		{
			if (connName==null || connName.Length==0)
				return null;

			return cacheUtil.getConnectionInfoString(connName, bDeep);
		}

		public string getConnStringFromConnName(string connName)
		{
			string conn=null;
			if (connName==null || connName.Length==0)
				return null;
			
			ModelConn connInfo = getConnectionInfo(connName);
			if (connInfo==null)
				return null;

			// Example: alias SAMPLE, user u and password p give "persist security
			// info=true;database=SAMPLE;user id=u;password=p".
			conn= "persist security info=true;database=" + connInfo.DatabaseAliasName
                + ";user id=" + connInfo.UserName + ";password=" + connInfo.Password;
			return conn;
		}

		public void setConnectionInfo(ModelConn modelConn)
		{
			if (modelConn==null)
				return;
			
			cacheUtil.setConnectionInfo(modelConn);
		}

		public String modifyConnection(string org_connName, ModelConn modelConn)
		{
			string xml = null;
			// Returns null without touching the cache when the new connection or the original name
			// is missing.
			if( modelConn != null && org_connName != null && org_connName.Length != 0)
				xml = cacheUtil.modifyConnectionInfo(org_connName, modelConn);

			return xml;		
		}

		public Filter getFilter(ObjectType objectType)
		{
			return getFilter(objectType, this.defaultConnectionName);
		}
		
		public Filter getFilter(ObjectType objectType, string connName)
		{
			if (connName == null || connName.Length == 0)
				return null;

			// Reading a filter also switches the default connection, so later calls that omit a
			// name use connName.
			setDefaultConnection(connName);

			Filter filter = null;

			filter = cacheUtil.getFilter(objectType);
			
			return filter;

		}

		public void setFilter(ObjectType objectType, Filter filter)
		{
			setFilter(objectType, filter, this.defaultConnectionName);
        }

		public void setFilter(ObjectType objectType, Filter filter, string  connName)
        {
			// A null filter is ignored rather than clearing the stored one.
			if (connName == null || connName.Length == 0 || filter == null)
				return;

			setDefaultConnection(connName);

			cacheUtil.setFilter(objectType, filter);
        }

		public string addConnection(ModelConn modelConn, Filter filter)
		{
			return cacheUtil.addConnection(modelConn, filter);
		}
		
		public void removeConnection(string connName)
		{
			if( connName != null && connName.Length != 0)
			{
				// The connection is made the default before removal, so defaultConnectionName may
				// still name the removed connection afterwards.
				setDefaultConnection(connName);
				cacheUtil.removeConnection(connName);
			}
		}

		public void renameConnection(string oldConnName, string newConnName) 
		{
			cacheUtil.renameConnection(oldConnName, newConnName);
		}
		

		public string getAllConnections()
		{
			return cacheUtil.getAllConnections();			
		}

		public ArrayList getAllModelConns()
		{
			return cacheUtil.getAllModelConns();
        }

		public ArrayList getAllConnectionNames()
		{
			return cacheUtil.getAllConnectionNames();
        }


		///////////////////////////////////////////////////////////
		//  this is the other half of the task handshake:
		//  this is the code that gets called to let the server
		//  (in this case, the Client Model) on what the results
		//  were that were retrieved from the task the Client
		//  asked be done. 
		///////////////////////////////////////////////////////////
		// This method is called when underlying task returned us any results
		public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventArgs)
		{
            traceMethodX.enter("TaskResultSetAdded", CTrace.traceComponents.TC_UTILITY, 1, "Model.cs", 10);

			// Stays null when the task delivered no DataSet, and listeners are still called with
			// that null.
			ModelResultEventArgs eventData = null;
			if (eventArgs.Result != null)
			{
				traceMethodX.xml(15, eventArgs.Result.GetXml());
				// sender must be a TaskDbAccess; any other sender throws InvalidCastException.
				eventData = cacheUtil.ProcessResult((TaskDbAccess)sender, eventArgs.Result);
			}

			// Notify model listeners that results set is available.
			OnModelResult(eventData);

            traceMethodX.exit(20, 0);
			// Always reports the result set as handled.
			return true;

		}

		// These are the ModelEvents that we are going to publish
		public event ModelResultEventHandler modelResultEvent;

		//Notify model listeners of new result set available.
		public virtual void OnModelResult ( ModelResultEventArgs eventData )
		{
            // Skips raising when no handler is attached, which is the case for models built
            // without a listener.
            if (modelResultEvent != null)
            {
                modelResultEvent(this, eventData);
            }
		}


		public void print(string xml)
		{
			// Example: print("1") saves the DOM to "xml1.xml" in the current directory. It throws
			// if the DOM does not exist.
			cacheUtil.domInstance.Save("xml" + xml + ".xml");
		}

	}	// end of Model

}	// end of namespace
