/*
 * Keeps one shared registry of task servers and tasks and tells registered listeners when a task
 * is added or removed. createTaskManager builds the instance on the first call and returns it
 * afterwards, so a listener passed on a later call is not registered. Listeners are hooked into
 * two events, and OnAddTask and OnRemoveTask call each handler in turn, stopping at the first that
 * returns false. Servers are found by the integer their GetTaskServerType returns.
 */
using System.Collections;

namespace IBM.Data.Tools.db2vtask 
{
  public class TaskManager 
	{
    // --------------------------------
    private static TaskManager taskManagerInstance = null; 

		/// <summary>
		/// Handlers return bool: returning false stops the handlers after it from being called for
		/// that event.
		/// </summary>
		public delegate bool AddTaskHandler(object sender, AddRemoveTaskEventArgs eventData);
		public delegate bool RemoveTaskHandler(object sender, AddRemoveTaskEventArgs eventData);

		protected event AddTaskHandler addTaskEvent;
		protected event RemoveTaskHandler removeTaskEvent;

		ArrayList myListeners;
		ArrayList myServers;
		ArrayList myTasks;

    // --------------------------
    private TaskManager(TaskListener listener) 
		{  
			myListeners = new ArrayList();
			myServers = new ArrayList();
			myTasks = new ArrayList();

			if (listener != null)
				AddListener(listener);
		}
    // ---------------------------
    public static TaskManager createTaskManager() 
		{
			// The first call creates the instance with no listener; later calls from either
			// overload return that same object.
			if (taskManagerInstance == null) 
		 		taskManagerInstance = new TaskManager(null);

			return taskManagerInstance;
		}
    // --------------------------
    public static TaskManager createTaskManager(TaskRequestorBase listener) 
		{
			// The listener is registered only if this call creates the instance; if one already
			// exists it is returned and the listener is dropped, so such callers need AddListener.
			if (taskManagerInstance == null) 
				taskManagerInstance = new TaskManager(listener);

			return taskManagerInstance;
		}
    // --------------------------
    public void AddListener(TaskListener listener) 
		{
			if (listener != null) 
			{
				// Listeners are tracked only through these events, never in the listener list, so
				// RemoveListener detaches them from the events.
				AddTaskEvent += new AddTaskHandler(listener.TaskAdded);
				RemoveTaskEvent += new RemoveTaskHandler(listener.TaskRemoved);
			}
		}
    // ---------------------------
    public void RemoveListener(TaskListener oldListener) 
		{
			myListeners.Remove(oldListener);
			if (oldListener != null)
			{
				AddTaskEvent -= new AddTaskHandler(oldListener.TaskAdded);
				RemoveTaskEvent -= new RemoveTaskHandler(oldListener.TaskRemoved);
			}
		}
    // ---------------------------
    public void AddServer(TaskServer newServer) 
		{
			// No duplicate check: a server added twice is stored twice, and LookupServer returns
			// whichever came first.
			myServers.Add(newServer);
		}
    // ---------------------------
    public void RemoveServer(TaskServer oldServer) 
		{
			myServers.Remove(oldServer);
		}
    // ----------------------------------
    public TaskServer LookupServer(int serverType) 
		{
			// Scans servers in the order added and stops at the first whose GetTaskServerType
			// equals serverType; returns null if none matches or the list is empty.
			TaskServer requiredServer = null;
			IEnumerator servers = myServers.GetEnumerator();

			while ((requiredServer == null) && (servers.MoveNext())) 
			{
				TaskServer currentServer = (TaskServer) servers.Current;
				if (currentServer.GetTaskServerType() == serverType)
					requiredServer = currentServer;
			}
			return requiredServer;
		}
    // ----------------------------
    public void AddTask(Task newTask) 
		{
			// The task is stored before listeners hear of it. Tasks end on worker threads, so the
			// list is locked while it changes.
			lock (myTasks)
				myTasks.Add(newTask);
			AddRemoveTaskEventArgs eventData = new AddRemoveTaskEventArgs(newTask);
			OnAddTask(eventData);
		}
    // ----------------------------
    public bool RemoveTask(Task oldTask) 
		{
			// Always returns true; the task is taken out of the task list and listeners are
			// told.
			bool bContinue = true;
			lock (myTasks)
				myTasks.Remove(oldTask);

			AddRemoveTaskEventArgs eventData = new AddRemoveTaskEventArgs(oldTask);
			OnRemoveTask(eventData);
			return bContinue;
		}
    // --------------------------
    public virtual void OnAddTask(AddRemoveTaskEventArgs eventData)
		{
			if (AddTaskEvent != null)
			{
				bool bContinue = false;
				object[] methodArgs = {this, eventData};
				// GetInvocationList lets each result be checked: if the first of three handlers
				// returns false, the other two are not called; a throwing handler surfaces as
				// TargetInvocationException and also stops the rest.
				foreach (AddTaskHandler addTaskDelegate in AddTaskEvent.GetInvocationList())
				{
					bContinue = (bool) addTaskDelegate.DynamicInvoke(methodArgs);
					if (!bContinue)
						return;
				}
			}
		}
    // ---------------------------
    public virtual void OnRemoveTask(AddRemoveTaskEventArgs eventData)
		{
			if (RemoveTaskEvent != null)
			{
				bool bContinue = false;
				object[] methodArgs = {this, eventData};
				foreach (RemoveTaskHandler removeTaskDelegate in RemoveTaskEvent.GetInvocationList())
				{
					// Same stop-at-false rule as OnAddTask, applied to removal handlers.
					bContinue = (bool) removeTaskDelegate.DynamicInvoke(methodArgs);
					if (!bContinue)
						return;
				}
			}
		}
    // .........................
		public AddTaskHandler AddTaskEvent 
		{
			// Public get and set expose the whole delegate, so outside code can replace or clear
			// every handler at once; AddListener and RemoveListener go through these accessors.
			get { return addTaskEvent; }
			set { addTaskEvent = value; }
		}
    // -......................
		public RemoveTaskHandler RemoveTaskEvent 
		{
			get { return removeTaskEvent; }
			set { removeTaskEvent= value; }
		}

	}
}
