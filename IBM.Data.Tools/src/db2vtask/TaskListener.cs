namespace IBM.Data.Tools.db2vtask 
{
	/// <summary>
	/// Listens to the task events so that it could be informed of the changes happening
	/// within each task or the task manager.
	/// </summary>
	public class TaskListener
	{
        /// <summary> 
        /// Constructor.
        /// </summary>
		public TaskListener()
		{			
		}
		/// <summary>
		/// This method will be called when a task is completed.
		/// Task can be completed with success or error.
		/// </summary>
		/// <param name="sender">Task which is sending the event.</param>
		/// <param name="eventData">Data associated with the finished task.</param>
		/// <returns>Returns true if event handling should continue at the object layer.</returns>
        public virtual bool TaskCompleted( object sender, TaskCompletedEventArgs eventData ) 
        {
			// By default every handler returns true, so event handling continues unless a subclass
			// returns false.
			return true;
        }
		/// <summary>
		/// This method will be called when a resultset generated from the task has been added.
		/// </summary>
		/// <param name="sender">Task which is sending the event.</param>
		/// <param name="eventData">Data associated with the new resultset and the sending task.</param>
		/// <returns>Returns true if event handling should continue at the object layer.</returns>
        public virtual bool TaskResultSetAdded( object sender, ResultsetEventArgs eventData ) 
        {
			return true;
        }
		/// <summary>
		/// This method will be called when a message has been posted from the task. Messages
		/// could be about analysis of the task, warnings, notes, or a specific result of the
		/// task.
		/// </summary>
		/// <param name="sender">Task which is sending the event.</param>
		/// <param name="eventData">Data associated with the new message and the sending task.</param>
		/// <returns>Returns true if event handling should continue at the object layer.</returns>
        public virtual bool TaskMessageAdded( object sender, MessageEventArgs eventData ) 
        {
			return true;
        }

		/// <summary>
        /// This method will be called when the task manager is about to shut down, and so
		/// a graceful shut down is desirable. For example, you will want to remove all the
		/// pending tasks that you have requested.
        /// </summary>
		/// <param name="taskManager">The task manager that is notifying.</param>
        public virtual void TaskManagerShuttingDown( TaskManager taskManager ) 
		{
		}
		/// <summary>
		/// This method will be called when a new task has been added to the task manager.
		/// </summary>
		/// <param name="sender">Task manager which is sending the event.</param>
		/// <param name="eventData">Data associated with the new task.</param>
		/// <returns>Returns true if event handling should continue at the object layer.</returns>
        public virtual bool TaskAdded( object sender, AddRemoveTaskEventArgs eventData ) 
        {
			return true;
        }
		/// <summary>
		/// This method will be called when a task is about to be removed from the task manager.
		/// </summary>
		/// <param name="taskManager">The task manager that is notifying.</param>
		/// <param name="oldTask">The task that is about to be removed.</param>
		/// <returns>This method must return true if the task removal should proceed
		/// or false if it should not</returns>
        public virtual bool TaskRemovePending( TaskManager taskManager, Task oldTask ) 
		{
			// Returning false is meant to block removal. The default always allows it.
			return true;
		}
		/// <summary>
		/// This method will be called when a task has been removed from the task manager.
		/// </summary>
		/// <param name="sender">Task manager which is sending the event.</param>
		/// <param name="eventData">Data associated with the removed task.</param>
		/// <returns>Returns true if event handling should continue at the object layer.</returns>
        public virtual bool TaskRemoved( object sender, AddRemoveTaskEventArgs eventData ) 
        {
			// Subclasses override only the events they care about. The base methods do nothing
			// beyond returning true.
			return true;
        }
    }
}
