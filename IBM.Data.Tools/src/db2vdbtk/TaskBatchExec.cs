/*
 * Runs a batch of tasks one after another on the calling thread, each through its synchronous
 * RunSync. The constructor stores the list and registers the requestor as a listener, so it
 * receives this batch's events. A nonempty error from any task is reported through AddMessage,
 * which raises MessageEvent to message subscribers.
 */
using System;
using System.Collections;
using IBM.Data.DB2;
using System.Resources;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vdbtk
{
	[GuidAttribute("F384DD3D-36D1-49a2-873E-A46B5D07266B")]
	public class TaskBatchExec : TaskDbAccess
	{
		#region Member Variables
		/// <summary>
		/// Each element must be a Task, or the foreach cast in Run throws; a null list fails only
		/// when Run starts.
		/// </summary>
		private ArrayList tasks;
		#endregion

		#region Constructor
		public TaskBatchExec(ArrayList tasks, 
			IBM.Data.Tools.db2vtask.TaskServer taskServer, 
			IBM.Data.Tools.db2vtask.TaskRequestorBase taskRequestorBase,
			IBM.Data.Tools.db2vtask.TaskManager taskManager,int taskType)
			:base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.tasks = tasks;
			AddListener(taskRequestorBase);
		}
		#endregion

		#region Member methods
		public override void AddListener(IBM.Data.Tools.db2vtask.TaskListener listener)
		{
			if(listener != null)
			{
				string baseType = listener.GetType().BaseType.ToString();
				// Case-sensitive match on the listener's direct base type only. Such listeners get
				// completion and result-set events but no messages. Every other listener also gets
				// messages. Calling this twice subscribes the listener twice.
				if(String.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					this.TaskCompletedEvent = (IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler) Delegate.Combine(this.TaskCompletedEvent, new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted));
					this.ResultSetEvent = (IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler) Delegate.Combine(this.ResultSetEvent, new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded));
				}
				else
				{
					this.TaskCompletedEvent = (IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler) Delegate.Combine(this.TaskCompletedEvent, new IBM.Data.Tools.db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted));
					this.ResultSetEvent = (IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler) Delegate.Combine(this.ResultSetEvent, new IBM.Data.Tools.db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded));
					this.MessageEvent = (IBM.Data.Tools.db2vtask.Task.MessageEventHandler) Delegate.Combine(this.MessageEvent, new IBM.Data.Tools.db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded));
				}
			}
		}

		public override void Run()
		{
			string errorMessage;
			// A failing task does not stop the batch, and completionCode is left unchanged.
			foreach(IBM.Data.Tools.db2vtask.Task task in tasks)
			{
				errorMessage = null;
				task.RunSync(out errorMessage);

				if(errorMessage != null && errorMessage.Length != 0)
					AddMessage(CNLS.loadString("ErrorwhileexecutingBatchscript:") + errorMessage);
			}
		}
		#endregion
	}
}
