using System;
using System.Data;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// Database Task class that retrieves the source code for a stored procedure or a function.
	/// </summary>
	[Guid("AD7EBFB4-28F7-4e86-ABB4-9B6B73DA89E1")]
	public class TaskGetRoutineSource : TaskDbAccess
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
		public TaskGetRoutineSource (ObjectType objectType, string owner, string uniqueName, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.objectType = objectType;
			this.owner = owner;
			this.uniqueName = uniqueName;
			this.AddListener(taskRequestorBase);
		}
		/// <summary>
		/// This methods adds the listener. Only the ones of type TaskRequestor are notified of the task status changes.
		/// </summary>
		/// <param name="listener">Task listener.</param>
		public override void AddListener ( TaskListener listener )
		{
			if (listener != null)
			{
				// Only the direct base type is compared, by its full name. A listener that derives
				// from TaskRequestor through another class falls into the else branch.
				String baseType = listener.GetType().BaseType.ToString();
				// A listener whose direct base is TaskRequestor gets completion and result set
				// events but no message events, so the error text added in Run never reaches it.
				if (String.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.ResultSetEvent += new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler (listener.TaskResultSetAdded);
				}
				else
				{
					// Every other listener, including TaskRequestorBase types, also gets message
					// events, so it sees the error lines that Run adds.
					this.TaskCompletedEvent += new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler (listener.TaskCompleted);
					this.ResultSetEvent += new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler (listener.TaskResultSetAdded);
					this.MessageEvent += new IBM.Data.Tools.db2vtask.Task.MessageEventHandler (listener.TaskMessageAdded);
				}
			}
		}
        /// <summary>
		/// This method will be called within the thread context.
		/// Puts the information into the result set object and notifies the waiting requestors.
		/// Intended to be run asynchronously.
        /// </summary>
		public override void Run() 
		{
			try
			{
				DataSet ds;
				try
				{
					// A null DataSet is passed to AddResultSet unchanged. Only the RunSync methods
					// in the sibling tasks check for null.
					ds = this.DbConnection.getRoutineSource(objectType, owner, uniqueName);
					this.AddResultSet(ds);
					this.completionCode = Task.TASK_FINISHED_OKAY;
					this.NotifyCompleted(Task.TASK_FINISHED_OKAY);
				}
				catch (DB2Exception db2Exception)
				{
					// Each DB2 error becomes one message: "index: GeneralError text: Message:
					// NativeError: Source: SQLState". For example, two errors give messages that
					// start with "0: " and "1: ".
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
					// Any other failure, including a failure inside AddResultSet or a listener's
					// handler, ends up here. The task then reports an error even if a result set
					// was already added.
					this.AddMessage(CNLS.loadString("GeneralErrorWindow", e.Message));
					// Task completed with errors.
					this.completionCode = Task.TASK_FINISHED_ERROR;
					this.NotifyCompleted(Task.TASK_FINISHED_ERROR);
				}
			}
			finally
			{
				// The connection is closed on every path, so this task object cannot run a second
				// query on the same connection after Run returns.
				if (this.DbConnection != null)
				{
					this.DbConnection.close();
				}
			}
		}
	}
}
