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
	/// Database Task to get the object details.
	/// One of the descendent class of TaskDbAccess.
	/// </summary>
	[Guid("9AEC94E0-C6E1-48bd-B855-EF9ACFE93D6C")]
	public class TaskGetServerObjectDetails : TaskDbAccess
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
		/// Object unique name.
		/// </summary>
		public string UniqueName
		{
			get 
			{
				return this.uniqueName;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskGetServerObjectDetails (ObjectType objectType, string owner, string uniqueName, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.objectType = objectType;
			this.owner = owner;
			this.uniqueName = uniqueName;
			this.AddListener(taskRequestorBase);
		}
		/// <summary>
		/// Constructor which doesn't take taskRequestor, which means it doesn't call AddListener.
		/// </summary>
		public TaskGetServerObjectDetails (ObjectType objectType, string owner, string uniqueName, TaskServer taskServer, TaskManager taskManager, int taskType):base(taskServer, null, taskManager, taskType)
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
				// The comparison is case-sensitive (ignoreCase is false). Only listeners whose
				// direct base is TaskRequestor skip message events.
				String baseType = listener.GetType().BaseType.ToString();				
				if (String.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.ResultSetEvent += new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler (listener.TaskResultSetAdded);
				}
				else
				{
					// Non-TaskRequestor listeners are not subscribed to ResultSetEvent here, so
					// they get completion and messages but no result sets.
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.MessageEvent += new IBM.Data.Tools.db2vtask.Task.MessageEventHandler (listener.TaskMessageAdded);
				}
			}
		}
        /// <summary>
        /// This method will be called within the thread context.
		/// Retrieves object details and puts it into the result set object.
		/// It notifies the requestors of the new details.
		/// Intended to be run asynchronously.
        /// </summary>
		public override void Run() 
		{
			try
			{
				DataSet ds;
				try
				{
					ds = this.DbConnection.getServerObjectDetails(this.objectType, this.owner, this.uniqueName);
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
		/// Retrieves the object details.
		/// Calls NotifyCompleted() to notify the registered requestors about the change
		/// in the task status.
        /// </summary>
		/// <param name="errorMessage">Additional information from the run.</param>
		/// <returns>This returns an ArrayList object, which is empty if no data was retrieved.</returns>
		public override ArrayList RunSync(out String errorMessage) 
		{
			// The list is created before the query, so the caller always gets a list that is never
			// null. It is empty on error or when the query returns null.
			ArrayList arrayListObj = new ArrayList();
			// errorMessage stays null on success. An empty string is possible only from a
			// DB2Exception that has no errors.
			errorMessage = null;
			try
			{
				DataSet dataSet;
				try
				{
					dataSet = this.DbConnection.getServerObjectDetails(this.objectType, this.owner, this.uniqueName);
					// A null DataSet is still counted as success. The caller sees an empty list
					// with a null errorMessage.
					if (dataSet != null)
					{
						arrayListObj.Add(dataSet);
						this.AddResultSet(dataSet);
					}
					this.completionCode = Task.TASK_FINISHED_OKAY;
					this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
				}
				catch (DB2Exception db2Exception)
				{
					errorMessage = "";
					for (int index = 0; index < db2Exception.Errors.Count; index++)
					{
						// The error lines are joined with no separator, so "0: ...1: ..." run
						// together in a single string.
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
				// The connection is closed before returning, including after an exception.
				if (this.DbConnection != null)
				{
					this.DbConnection.close();
				}
			}
			return arrayListObj;
		}
	}
}
