/*
 * Base listener for task manager notifications whose virtual callbacks do nothing by default, with
 * two subclasses, TaskOutputManager and TaskRequestor, that add no behaviour of their own.
 */
namespace IBM.Data.Tools.db2vtask 
{
	public class TaskRequestorBase : TaskListener 
	{
    // ----------------------
    public TaskRequestorBase() : 
                base() 
		{
		}
    // -----------------------------
    public virtual void TaskManagerShuttingDown(TaskManager taskManager) 
		{
		}
    //------------------------
    public virtual void TaskAdded(TaskManager taskManager, Task newTask )
		{
		}
    //------------------------
    public virtual bool TaskRemovePending (TaskManager taskManager, Task oldTask)
		{
			// The default lets removal proceed by returning true; a subclass may override it to
			// return false.
			bool bContinue = true;
			return bContinue;
		}
    //------------------------
    public virtual void TaskRemoved (TaskManager taskManager, Task oldTask )
		{
		}
	}

	public class TaskOutputManager : TaskRequestorBase 
	{
    // ---------------------------
    public TaskOutputManager() : 
                        base() 
		{	
		}
	}
	
	public class TaskRequestor : TaskRequestorBase 
	{
    // ------------------------
    public TaskRequestor() : base() 
		{	
		}
	}
}
