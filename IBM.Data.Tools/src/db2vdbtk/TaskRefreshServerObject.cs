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
	/// Database Task class that refreshes the given object.
	/// </summary>
	[Guid("C06D62D7-E639-45c6-A9A5-9AD235F4D452")]
	public class TaskRefreshServerObject : TaskDbAccess
	{
		private ObjectType objectType;
		private string owner;
		private string uniqueName;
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
		/// Unique object name.
		/// </summary>
		public string UniqueName
		{
			get 
			{
				return this.uniqueName;
			}
		}
		/// <summary>
		/// Object owner.
		/// </summary>
		public string Owner
		{
			get 
			{
				return this.owner;
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskRefreshServerObject (ObjectType objectType, string owner, string uniqueName, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.objectType = objectType;
			this.owner = owner;
			this.uniqueName = uniqueName;
			this.AddListener(taskRequestorBase);
		}
		/// <summary>
		/// Constructor which doesn't call AddListener.
		/// </summary>
		public TaskRefreshServerObject (ObjectType objectType, string owner, string uniqueName, TaskServer taskServer, TaskManager taskManager, int taskType):base(taskServer, null, taskManager, taskType)
		{
			this.objectType = objectType;
			this.owner = owner;
			this.uniqueName = uniqueName;
		}
		/// <summary>
		/// This methods adds the listener. Only the ones of type TaskRequestor are notified of the task status changes.
		/// </summary>
		/// <param name="listener">Task listener.</param>
		public override void AddListener ( TaskListener listener )
		{
			if (listener != null)
			{
				String baseType = listener.GetType().BaseType.ToString();
				// The same direct-base-name check as in the other tasks: TaskRequestor subclasses
				// get result sets and completion, and all others get messages and completion.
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
		/// Refreshes the object.
		/// Intended to be run asynchronously.
		/// </summary>
		public override void Run() 
		{
			try
			{
				DataSet ds;
				try
				{
					ds = this.DbConnection.refreshServerObject(this.objectType, this.owner, this.uniqueName);
					// A null DataSet goes straight to AddResultSet, whereas RunSync skips it.
					this.AddResultSet(ds);
					this.completionCode = Task.TASK_FINISHED_OKAY;
					this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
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
		/// Refreshes the object.
		/// Calls NotifyCompleted() to notify the registered requestors when the task
		/// completes with errors.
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
					// The list holds at most one DataSet. It stays empty if the refresh returns
					// null or throws.
					dataSet = this.DbConnection.refreshServerObject(this.objectType, this.owner, this.uniqueName);
					if (dataSet != null)
					{
						arrayListObj.Add(dataSet);
						this.AddResultSet(dataSet);
					}
					// NotifyCompleted is not called on success, so listeners hear only about
					// failures from a synchronous refresh. Run, by contrast, notifies on both
					// outcomes.
					this.completionCode = Task.TASK_FINISHED_OKAY;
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
					// On failure listeners are notified even though the caller also gets
					// errorMessage.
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
					// The connection is closed whether the refresh succeeded or failed.
					this.DbConnection.close();
				}
			}
			return arrayListObj;
		}
	}
}
