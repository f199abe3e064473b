using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// Database Task class that retrieves the details for a list of objects that exist on the server.
	/// </summary>
	[Guid("0BBB5739-438B-4c36-8DD4-081E4225F29E")]
	public class TaskGetServerObjectsDetails : TaskDbAccess
	{
		private ObjectType objectType;
		private Filter filter = null;
		/// <summary>
		/// This method hides the base initializeConn rather than overriding it. It records the
		/// connection name only when it is called through this type.
		/// </summary>
		internal void initializeConn( ModelConn modelConn )
		{
			if (modelConn != null)
			{
				// A null modelConn leaves the current connName unchanged and is still passed on to
				// the base.
				connName = modelConn.ConnName;
			}
			base.initializeConn(modelConn);
		}
		private String connName = null;
		/// <summary>
		/// Connection name.
		/// </summary>
		public string ConnName
		{
			get 
			{
				return connName;
			}
			set 
			{
				connName = value;
			}
		}
		/// <summary>
		/// Object type.
		/// </summary>
		public ObjectType ObjectType
		{
			get 
			{
				return this.objectType;
			}
		}
		/// <summary>
		/// Filter object.
		/// </summary>
		public Filter Filter
		{
			get 
			{
				return this.filter;
			}
		}
        /// <summary>       
        /// Constructor.
        /// </summary>
        public TaskGetServerObjectsDetails (ObjectType objectType, Filter filter, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):base(taskServer, taskRequestorBase, taskManager, taskType)
		{
            this.objectType = objectType;
            this.filter = filter;
            this.AddListener(taskRequestorBase);
		}
        /// <summary>       
        /// Constructor.
        /// </summary>
		public TaskGetServerObjectsDetails (ObjectType objectType, Filter filter, TaskServer taskServer, TaskManager taskManager, int taskType):base(taskServer, null, taskManager, taskType)
		{
			this.objectType = objectType;
			this.filter = filter;
		}
		/// <summary>
		/// This methods adds the listener.
		/// </summary>
		/// <param name="listener">Task listener.</param>
		public override void AddListener ( TaskListener listener )
		{
			if (listener != null)
			{
				String baseType = listener.GetType().BaseType.ToString();
				if (String.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.ResultSetEvent += new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler (listener.TaskResultSetAdded);
				}
				else
				{
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.MessageEvent += new IBM.Data.Tools.db2vtask.Task.MessageEventHandler (listener.TaskMessageAdded);
				}
			}
		}
        /// <summary>
        /// This method will be called within the thread context.
		/// Retrieves the object detail list and hands it over to the result set object.
        /// </summary>
		public override void Run() 
		{
			try
			{
				DataSet ds;
				try
				{
					ds = this.DbConnection.getServerObjectDetails(this.objectType, this.filter);
					// Unlike the other tasks, a null DataSet counts as an error. No message is
					// added, so listeners get only the error completion code.
					if (ds != null)
					{
						this.AddResultSet(ds);
						this.completionCode = Task.TASK_FINISHED_OKAY;
						this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
						// The message is posted after completion is notified, whereas RunSync
						// posts it before.
						this.AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", XmlObjectUtil.getObjectTypeDisplayName(this.objectType)));
					}
					else
					{
						this.completionCode = Task.TASK_FINISHED_ERROR;
						this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
					}
				}
				catch (DB2Exception db2Exception)
				{
					for (int index = 0; index < db2Exception.Errors.Count; index++)
					{
						this.AddMessage(index + ": " + CNLS.loadString("GeneralError") + ": " +
							db2Exception.Errors[index].Message + ": " +
							db2Exception.Errors[index].NativeError + ": " +
							db2Exception.Errors[index].Source + ": " +
							db2Exception.Errors[index].SQLState);						
					}
					// Task completed with errors.
					this.completionCode = Task.TASK_FINISHED_ERROR;
					this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
				}
				catch(System.Exception e)
				{
					this.AddMessage(CNLS.loadString("GeneralErrorWindow", e.Message));
					// Task completed with errors.
					this.completionCode = Task.TASK_FINISHED_ERROR;
					this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
				}
			}
			finally
			{
				if (this.DbConnection != null)
				{
					this.DbConnection.close();
				}
			}
		}
        /// <summary>
        /// This method will be called in the main thread/process context.
		/// Retrieves the object detail list.
		/// Calls NotifyCompleted() to notify the registered requestors about the change
		/// in the task status.
        /// </summary>
		/// <param name="errorMessage">Additional information from the run.</param>
		/// <returns>This returns an ArrayList object, which is empty if no data was retrieved.</returns>
		public override ArrayList RunSync(out String errorMessage) 
		{
			ArrayList arrayListObj = new ArrayList();
			errorMessage = null;
			try
			{
				DataSet dataSet;
				try
				{
					dataSet = this.DbConnection.getServerObjectDetails(this.objectType, this.filter);
					if (dataSet != null)
					{
						arrayListObj.Add(dataSet);
						this.AddResultSet(dataSet);
						// Here the message comes before NotifyCompleted, so completion handlers
						// can already see it.
						this.AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", XmlObjectUtil.getObjectTypeDisplayName(this.objectType)));
						this.completionCode = Task.TASK_FINISHED_OKAY;
						this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
					}
					else
					{
						// A null result leaves errorMessage null while the task ends with an error
						// code. Callers cannot rely on errorMessage alone to detect failure.
						this.completionCode = Task.TASK_FINISHED_ERROR;
						this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
					}
				}
				catch (DB2Exception db2Exception)
				{
					errorMessage = "";
					for (int index = 0; index < db2Exception.Errors.Count; index++)
					{
						errorMessage = errorMessage + index + ": " + CNLS.loadString("GeneralError") + ": " +
							db2Exception.Errors[index].Message + ": " +
							db2Exception.Errors[index].NativeError + ": " +
							db2Exception.Errors[index].Source + ": " +
							db2Exception.Errors[index].SQLState;						
					}
					// Task completed with errors.
					this.completionCode = Task.TASK_FINISHED_ERROR;
					this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
				}
				catch(System.Exception e)
				{
					errorMessage = e.Message;
					// Task completed with errors.
					this.completionCode = Task.TASK_FINISHED_ERROR;
					this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
				}
			}
			finally
			{
				if (this.DbConnection != null)
				{
					this.DbConnection.close();
				}
			}
			return arrayListObj;
		}
	}
}
