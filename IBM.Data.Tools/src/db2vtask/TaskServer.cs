namespace IBM.Data.Tools.db2vtask 
{
    /// <summary>
	/// This is a base class. It must be subclassed to provide a task.
	/// You must register your class with the task manager to receive task
	/// add/pending/remove/shutdown notifications.
    /// </summary>
    public class TaskServer : TaskListener
    {
		private int myType;

		/// <summary>
		/// Constructor. This method will be called by the descendent class to initialize the
		/// Task Server with the given task server type. TaskServer will be registered to the 
		/// TaskManager depending on the task server type. The registration will be done
		/// after the constructors of the descendent classes are called.
		/// One example of the task server type is the database task server. Please see
		/// IBM.Data.Tools.db2vdbtk.TaskServerDbAccess for examples.
		/// </summary>
        protected TaskServer( int serverType )
		{
			// The server type is stored once and never changed. GetTaskServerType always returns
			// the value given here.
			this.myType = serverType;
		}
		/// <summary>
		/// Returns task server type.
		/// </summary>
		/// <returns>Returns task server type.</returns>
		public int GetTaskServerType()
		{
			return myType;
		}
		/// <summary>
		/// Creates a new task of the given type with the given request and task manager.
		/// </summary>
		/// <param name="taskType">Task type.</param>
		/// <param name="taskRequestor">Task request.</param>
		/// <param name="taskManager">Task manager.</param>
		/// <returns>Returns the created new task.</returns>
		protected virtual Task CreateTask( int taskType, TaskRequestor taskRequestor, TaskManager taskManager ) 
		{
			// The default creates a plain Task. Subclasses override this to build their own task
			// types for a given taskType.
			return new Task( this, taskRequestor, taskManager, taskType );
		}

		/// <summary>
        /// This method will be called when the task manager is about to shut down, and so
		/// a graceful shut down is desirable.
        /// </summary>
		/// <param name="taskManager">The task manager that is notifying.</param>
        public virtual void TaskManagerShuttingDown( TaskManager taskManager ) 
		{
		}
		/// <summary>
		/// This method will be called when a new task has been added to the task manager.
		/// </summary>
		/// <param name="taskManager">The task manager that is notifying.</param>
		/// <param name="newTask">The task that has been added.</param>
		public virtual void TaskAdded( TaskManager taskManager, Task newTask ) 
		{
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
			// The default always lets removal go ahead. A subclass returns false to keep a task
			// that is still in use.
			return true;
		}
		/// <summary>
		/// This method will be called when a task has been removed from the task manager.
		/// </summary>
		/// <param name="taskManager">The task manager that is notifying.</param>
		/// <param name="oldTask">The task was removed.</param>
        public virtual void TaskRemoved( TaskManager taskManager, Task oldTask )
        {
        }
    }
}
