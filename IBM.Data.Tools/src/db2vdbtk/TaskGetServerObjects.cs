using System;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// Database Task class that retrieves the list of objects that exist on the server.
	/// </summary>
	[Guid("F5C7069F-00C0-47a9-8B36-4E9A51658FF9")]
	public class TaskGetServerObjects : TaskDbAccess
	{
		private ObjectType objectType;
		private Filter filter;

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
        /// Constructor.
        /// </summary>
		public TaskGetServerObjects (ObjectType objectType, Filter filter, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.objectType = objectType;
			this.filter = filter;
			this.AddListener(taskRequestorBase);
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
				// A listener whose direct base is TaskRequestor gets result sets but not the
				// "retrieved" message added after completion.
				if (String.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.ResultSetEvent += new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler (listener.TaskResultSetAdded);
				}
				else
				{
					// Other listeners get messages but are not subscribed to result set events.
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.MessageEvent += new IBM.Data.Tools.db2vtask.Task.MessageEventHandler (listener.TaskMessageAdded);
				}
			}
		}
        /// <summary>
        /// This method will be called within the thread context.
		/// Retrieves the object list and hands it over to the result set object.
        /// </summary>
		public override void Run() 
		{
			try
			{
				DataSet ds;
				try
				{
					ds = this.DbConnection.getServerObjects(this.objectType, this.filter);
					this.AddResultSet(ds);
					this.completionCode = Task.TASK_FINISHED_OKAY;
					// Completion is signalled before the "retrieved" message is added. Listeners
					// handling completion have not yet received that message.
					this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
					// The trailing " " fills the second format argument of the
					// TaskRetrievedFromDatabase string.
					this.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", XmlObjectUtil.getObjectTypeDisplayName(this.objectType), " "));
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
		/// Retrieves the object list.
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
					// The DataSet is added only when it is not null. A null result still counts as
					// success, with an empty list.
					dataSet = this.DbConnection.getServerObjects(this.objectType, this.filter);
					if (dataSet != null)
					{
						arrayListObj.Add(dataSet);
						this.AddResultSet(dataSet);
					}
					this.completionCode = Task.TASK_FINISHED_OKAY;
					this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
					// The message is still posted when the DataSet is null, even though nothing
					// was added.
					this.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", XmlObjectUtil.getObjectTypeDisplayName(this.objectType), " "));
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
